/*
 * A burning area that lowers the defense of each soldier inside it and damages all of them every
 * fireTimePerHurt seconds, then removes itself after lastTime. Enter applies the defense reduction
 * and lists the collider; exit restores it and drops the collider; OnDestroy runs the exit path
 * for anyone still inside, so the reduction is undone when the fire ends. Before being destroyed
 * it also unregisters itself from GetView, which FireBombControl registered it with.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace XXFrameWork {
    public class FireControl : MonoBehaviour {
        [SerializeField]
        [Tooltip("持续时间")]
        private float lastTime; //持续时间
        [SerializeField]
        [Tooltip("防御力减少量")]
        private float defenseCapabilityReduce;  //防御力减少
        [SerializeField]
        [Tooltip("攻击间隔")]
        private float fireTimePerHurt;  //火焰每隔多久造成伤害
        [SerializeField]
        [Tooltip("每次造成的伤害")]
        private float fireHurt; //火焰每隔攻击间隔造成的伤害
        private List<Collider> soldiers = new List<Collider>();
        private GetView getView;
        void Start() {
            getView = GameObject.Find("View").GetComponent<GetView>();
            StartCoroutine(DestoryFire());  //开始火焰销毁倒计时
            StartCoroutine(HurtByFire());   //开始火焰造成伤害
        }

        private void OnDestroy() {
            if(soldiers.Count > 0) {
                // ToList walks a copy because OnTriggerExit removes entries from soldiers during
                // the loop.
                foreach(var collider in soldiers.ToList()) {
                    if(collider != null) {
                        OnTriggerExit(collider);
                    }
                }
            }
        }
        //火焰销毁倒数
        IEnumerator DestoryFire() {
            yield return new WaitForSeconds(lastTime + 0.1f);
            getView.RemoveFireInfomation(this.gameObject);
            Destroy(this.gameObject);
        }

        //火焰每隔一段时间造成伤害
        IEnumerator HurtByFire() {
            while(true) {
                // Units that left are removed on exit; destroyed ones are skipped.
                foreach(var collider in soldiers) {
                    if(collider != null) {
                        collider.gameObject.GetComponent<SoldierBlood>().HurtByFire(fireHurt);
                    }

                }
                yield return new WaitForSeconds(fireTimePerHurt);
            }
        }

        //士兵进入
        private void OnTriggerEnter(Collider other) {

            //角色进入火焰范围 削弱当前角色防御力 火焰销毁取消防御力削弱
            if(other.gameObject.GetComponent<SoldierBlood>() != null) {
                other.GetComponent<SoldierBlood>().DefenseCapabilityReduce(defenseCapabilityReduce);
                soldiers.Add(other);
                // A second enter from a collider already listed creates a duplicate, which
                // Distinct detects and Remove takes back out, so each collider is damaged once per
                // tick.
                if(soldiers.Count() != soldiers.Distinct().Count()) {
                    soldiers.Remove(other);
                }
            }
        }

        //角色退出
        private void OnTriggerExit(Collider other) {
            if(other.gameObject.GetComponent<SoldierBlood>() != null) {
                other.GetComponent<SoldierBlood>().DefenseCapabilityIncrease(defenseCapabilityReduce);
                soldiers.Remove(other);
            }
        }
    }
}
