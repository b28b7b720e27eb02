/*
 * Lets a thrower unit launch a fire bomb at a ground point within 20 units or drop a mine at its
 * own feet, each on its own cooldown reported to the GameManager by team tag. Update also maps the
 * J and K keys to these skills, with a fixed target chosen by the unit's object name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//投手技能包含发射燃烧弹与设置地雷
namespace XXFrameWork {
    public class HurlerSkill: MonoBehaviour {
        [SerializeField]
        [Tooltip("燃烧弹")]
        private GameObject fireBomb;    //燃烧弹
        [SerializeField]
        [Tooltip("地雷")]
        private GameObject mine;    //地雷
        [SerializeField]
        [Tooltip("技能1CD")]
        private float skill_CD_1;
        [SerializeField]
        [Tooltip("技能2CD")]
        private float skill_CD_2;
        private bool haveSkill_1;
        private bool haveSkill_2;
        private GameManager gameManager;
        void Start() {
            haveSkill_1 = true;
            haveSkill_2 = true;
            gameManager = GameObject.Find("View").GetComponent<GameManager>();
        }
        private void Update() {
            if(Input.GetKeyDown(KeyCode.J)) {
                if(gameObject.name.Equals("HurlerA")) {
                    UseSkill_1(38, 38);
                }
                else if(gameObject.name.Equals("HurlerB")) {
                    UseSkill_1(3, 3);
                }
            }
            else if(Input.GetKeyDown(KeyCode.K)) {
                UseSkill_2();
            }
        }

        public void UseSkill_1(float targetX, float targetZ) {
            // The target is given this unit's height, so only x/z distance counts: a throw from
            // (30, 30) to (38, 38) is about 11.3 units and goes ahead, while an out-of-range call
            // returns before any cooldown is spent.
            if(Vector3.Distance(new Vector3(targetX, transform.position.y, targetZ), transform.position) > 20) {    //超过使用距离
                return;
            }
            if(haveSkill_1) {
                if(gameObject.tag.Equals("A")) {
                    gameManager.UpdateHurlerASkill_1(skill_CD_1);
                }
                else if(gameObject.tag.Equals("B")) {
                    gameManager.UpdateHurlerBSkill_1(skill_CD_1);
                }
                haveSkill_1 = false;
                // Turning to the target first makes transform.forward point at it, which both the
                // spawn offset and the bomb's rotation use.
                transform.LookAt(new Vector3(targetX, transform.position.y, targetZ));
                Vector3 createPosition = transform.position + transform.forward * 0.1f;
                // The bomb starts at height 1.5, which FireBombControl.Fire takes as the start of
                // its climb to targetHeight.
                createPosition.y = 1.5f;
                GameObject bomb = Instantiate(fireBomb, createPosition, Quaternion.LookRotation(transform.forward));
                if(bomb != null && bomb.GetComponent<FireBombControl>() != null) {
                    bomb.GetComponent<FireBombControl>().Fire(targetX, targetZ);
                }
                StartCoroutine(WaitSkill_1());
            }
        }

        IEnumerator WaitSkill_1() {
            yield return new WaitForSeconds(skill_CD_1);
            haveSkill_1 = true;
        }
        public void UseSkill_2() {
            if(haveSkill_2) {
                if(gameObject.tag.Equals("A")) {
                    gameManager.UpdateHurlerASkill_2(skill_CD_2);
                }
                else if(gameObject.tag.Equals("B")) {
                    gameManager.UpdateHurlerBSkill_2(skill_CD_2);
                }
                haveSkill_2 = false;
                Vector3 createPosition = transform.position;
                createPosition.y = 0;
                GameObject minePrifab = Instantiate(mine, createPosition, Quaternion.identity);
                // Copies the thrower's team tag onto the mine, so it carries the same A/B tag as
                // the unit that laid it.
                minePrifab.tag = gameObject.tag;
                StartCoroutine(WaitSkill_2());
            }
        }

        IEnumerator WaitSkill_2() {
            yield return new WaitForSeconds(skill_CD_2);
            haveSkill_2 = true;
        }

    }
}
