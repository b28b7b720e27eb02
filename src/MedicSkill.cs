/*
 * Gives a medic two targeted skills with separate cooldowns reported to the GameManager by team
 * tag. The first heals every same-team soldier within skill_1_Radius of a point and raises their
 * defense for increaseDefenseTime, then shows an effect there; the second adds a shield to one
 * named teammate and shows an effect under it. The Use methods check range, readiness and target,
 * and only then spend the cooldown and call the matching Skill_Effect method.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//医生技能 技能1为群体加血与加防 技能2为给队友加盾
namespace XXFrameWork {
    public class MedicSkill : MonoBehaviour {
        [SerializeField]
        [Tooltip("治疗特效")]
        private GameObject therapeuticEffects;  //治疗特效
        [SerializeField]
        [Tooltip("技能1治疗量")]
        private float healingPower; //治疗量 
        [SerializeField]
        [Tooltip("技能1范围")]
        private float skill_1_Radius;
        [SerializeField]
        [Tooltip("防御提升量")]
        private float increseDefense;   //防御提升量增加
        [SerializeField]
        [Tooltip("防御提升时间")]
        private float increaseDefenseTime;  //防御提升时间
        [SerializeField]
        [Tooltip("技能1CD")]
        private float Skill_1_CD;
        [SerializeField]
        [Tooltip("给盾特效")]
        private GameObject ShieldEffects;  //给盾特效
        [SerializeField]
        [Tooltip("技能2护盾量")]
        private float increaseShield;   //护盾增加量
        [SerializeField]
        [Tooltip("技能2CD")]
        private float Skill_2_CD;

        private bool HaveSkill_1 = true;    //技能1是否可用
        private bool HaveSkill_2 = true;    //技能2是否可用
        private GameManager gameManager;

        private void Start() {
            gameManager = GameObject.Find("View").GetComponent<GameManager>();
        }

        

        /**********指向群体加血加防**********/
        public void UseSkill_1(float targetX, float targetZ) {
            // Same 20-unit rule as the thrower: the target is given the medic's height, so only
            // x/z distance counts, and an out-of-range call spends nothing.
            if(Vector3.Distance(new Vector3(targetX, transform.position.y, targetZ), transform.position) > 20) {    //超过使用距离
                return;
            }
            if(HaveSkill_1) {
                if(gameObject.tag.Equals("A")) {
                    gameManager.UpdateMedicASkill_1(Skill_1_CD);
                }
                else if(gameObject.tag.Equals("B")) {
                    gameManager.UpdateMedicBSkill_1(Skill_1_CD);
                }
                HaveSkill_1 = false;
                // The cooldown coroutine only waits, so starting it before the effect does not
                // delay the heal, which still lands in this frame.
                StartCoroutine(WaitSkill_1());
                Skill_Effect_1(targetX, targetZ);
            }
        }


        //指向单体给盾
        public void UseSkill_2(string soldierName) {
            GameObject targetObject = GameObject.Find(soldierName);
            // Every condition must hold or nothing happens and no cooldown is spent: the skill is
            // ready, a unit with that exact name exists, it shares the medic's tag (the medic
            // itself qualifies), and it has a SoldierBlood.
            if(HaveSkill_2 &&
                targetObject != null &&
                targetObject.tag.Equals(gameObject.tag) &&
                targetObject.GetComponent<SoldierBlood>() != null) {
                if(gameObject.tag.Equals("A")) {
                    gameManager.UpdateMedicASkill_2(Skill_2_CD);
                }
                else if(gameObject.tag.Equals("B")) {
                    gameManager.UpdateMedicBSkill_2(Skill_2_CD);
                }
                HaveSkill_2 = false;
                StartCoroutine(WaitSkill_2());
                Skill_Effect_2(targetObject);

            }

        }



        public void Skill_Effect_1(float targetX, float targetZ) {
            Vector3 center = new Vector3(targetX, transform.position.y, targetZ);
            // The sphere is centred over the target point at the medic's own height, not at ground
            // level.
            Collider[] soldiers = Physics.OverlapSphere(center, skill_1_Radius);
            foreach(Collider soldier in soldiers) {
                //选中自己阵营角色才产生效果
                if(soldier.tag.Equals(gameObject.tag) &&
                    soldier.GetComponent<SoldierBlood>() != null) {
                    soldier.GetComponent<SoldierBlood>().HPIncrease(healingPower);
                    soldier.GetComponent<SoldierBlood>().IncreaseDefence(increseDefense, increaseDefenseTime);
                }
            }
            center.y = 0;
            Instantiate(therapeuticEffects, center, Quaternion.identity);

        }

        /// <summary>
        /// Performs no checks of its own and expects a target that has SoldierBlood, which
        /// UseSkill_2 confirms before calling it.
        /// </summary>
        public void Skill_Effect_2(GameObject targetObject) {
            //给指定角色护盾显示特效
            targetObject.GetComponent<SoldierBlood>().ShieldIncrease(increaseShield);
            Vector3 effectPosition = targetObject.transform.position;
            effectPosition.y = 0;
            Instantiate(ShieldEffects, effectPosition, Quaternion.identity);

        }

        IEnumerator WaitSkill_1() {
            yield return new WaitForSeconds(Skill_1_CD);
            HaveSkill_1 = true;
        }

        IEnumerator WaitSkill_2() {
            yield return new WaitForSeconds(Skill_2_CD);
            HaveSkill_2 = true;
        }
    }

}
