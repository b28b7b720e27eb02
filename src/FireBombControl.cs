/*
 * Flies a thrown fire bomb on a ballistic arc to a ground point and, on touching a wall or the
 * ground, leaves one fire object on the floor that is registered with the GetView on the "View"
 * object. Fire sets the velocity once and starts a spin; HasFired keeps the fire from being
 * spawned twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace XXFrameWork {
    //燃烧弹弹体行为
    public class FireBombControl : MonoBehaviour {
        [SerializeField]
        [Tooltip("物体上升高度")]
        private float targetHeight; //终点高度
        [SerializeField]
        [Tooltip("火焰特效")]
        private GameObject fireEffects;  //火焰特效
        [SerializeField]
        [Tooltip("刚体组件")]
        private Rigidbody rb;   //刚体
        private bool HasFired = false;  //是否已经爆炸
        private GetView getView;    //获取视野信息

        void Start() {
            getView = GameObject.Find("View").GetComponent<GetView>();
        }

        /// <summary>
        /// Spins the bomb each frame at 150 degrees per second about the horizontal axis
        /// perpendicular to its flight, until the object is gone.
        /// </summary>
        IEnumerator Rotation(Vector3 toTarget) {
            float rotationSpeed = 150; // 指定旋转速度
            while(this.gameObject != null) {
                // 计算旋转轴
                Vector3 up = Vector3.up;
                Vector3 rotationAxis = Vector3.Cross(toTarget, up);

                if(rotationAxis.sqrMagnitude > 0) {
                    transform.RotateAround(transform.position, rotationAxis, rotationSpeed * Time.deltaTime);
                }

                yield return null;
            }

        }

        /// <summary>
        /// Splits the flight into a climb from the current height to targetHeight and a fall from
        /// targetHeight to y = 0, then picks x/z speeds that cover the distance in the total time.
        /// Example with g = 9.81, start y = 1.5, targetHeight = 5: vy1 ≈ 8.29, t1 ≈ 0.84, t2 ≈
        /// 1.01, t ≈ 1.85, so a target 10 units away in x gives vx ≈ 5.4. targetHeight must be at
        /// least the start height, or vy1 is the root of a negative number.
        /// </summary>
        public void Fire(float targetX, float targetZ) {
            float delaX = targetX - transform.position.x;
            float delaZ = targetZ - transform.position.z;

            //设置参数t
            float vy1 = Mathf.Sqrt(2 * Physics.gravity.magnitude * (targetHeight - transform.position.y));
            float t1 = vy1 / Physics.gravity.magnitude;
            float t2 = Mathf.Sqrt(2 * Physics.gravity.magnitude * (targetHeight)) / Physics.gravity.magnitude;
            float t = t1 + t2;

            //设置三轴速度
            float vx = delaX / t;
            float vz = delaZ / t;
            rb.velocity = new Vector3(vx, vy1, vz);

            //展示物体移动方向与速度
            StartCoroutine(Rotation(new Vector3(vx, 0, vz).normalized));
        }

        //与地面或墙体碰撞结束火焰探测
        private void OnTriggerEnter(Collider other) {
            if(other.gameObject.name.Contains("Wall") || other.gameObject.name.Contains("Ground")) {
                if(!HasFired) {
                    HasFired = true;
                    GameObject fireEffect = Instantiate(fireEffects, new Vector3(transform.position.x, 0, transform.position.z), Quaternion.Euler(new Vector3(90, 0, 0)));
                    getView.AddFireInfomation(fireEffect);
                    Destroy(this.gameObject);
                }

            }
        }
    }
}
