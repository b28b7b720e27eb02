/*
 * Gives a unit two timed skills on separate cooldowns: one hands a duration and speed ratio to
 * SoldierMove, the other raises SoliderShoot's rate by shootRadio and lowers it by the same amount
 * after Skill_2_Duration. Each use reports its cooldown to the GameManager on the "View" object by
 * team tag, clears its ready flag, and starts a coroutine that sets the flag again after the
 * cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//加农炮技能 持续期暂时制作为增加移速和攻速
namespace XXFrameWork {
    public class GunnerSkill : MonoBehaviour {
        [SerializeField]
        [Tooltip("技能1CD")]
        private float Skill_1_CD;
        [SerializeField]
        [Tooltip("技能1持续时间")]
        private float Skill_1_Duration;
        [SerializeField]
        [Tooltip("技能2CD")]
        private float Skill_2_CD;
        [SerializeField]
        [Tooltip("技能2持续时间")]
        private float Skill_2_Duration;
        [SerializeField]
        [Tooltip("移速提高倍率")]
        private float speedRadio;    //移速提高倍率
        [SerializeField]
        [Tooltip("射速提高倍率")]
        private float shootRadio;    //射速提高倍率
        private bool HaveSkill_1 = true;    //持续技冷却
        private bool HaveSkill_2 = true;    //瞬发技技冷却
        private GameManager gameManager;

        void Start() {
            gameManager = GameObject.Find("View").GetComponent<GameManager>();
        }


        /**********持续技**********/
        public void UseSkill_1() {
            // While the flag is false the call does nothing; a unit tagged neither A nor B still
            // uses the skill but reports no cooldown.
            if(HaveSkill_1) {
                if(gameObject.tag.Equals("A")) {
                    gameManager.UpdateGunnerASkill_1(Skill_1_CD);
                }
                else if(gameObject.tag.Equals("B")) {
                    gameManager.UpdateGunnerBSkill_1(Skill_1_CD);
                }
                HaveSkill_1 = false;
                StartCoroutine(BeingUseSkill_1());
                StartCoroutine(WaitSkill_1());
            }
        }

        /// <summary>
        /// Timing of the speed boost is left to SoldierMove.Accelerate, so this coroutine ends
        /// after one frame.
        /// </summary>
        IEnumerator BeingUseSkill_1() {
            //持续技能开始
            if(GetComponent<SoldierMove>() != null) {
                GetComponent<SoldierMove>().Accelerate(Skill_1_Duration, speedRadio);
            }

            //持续技能结束
            yield return null;
        }


        IEnumerator WaitSkill_1() {
            yield return new WaitForSeconds(Skill_1_CD);
            HaveSkill_1 = true;
        }


        /**********瞬发技**********/

        public void UseSkill_2() {
            if(HaveSkill_2) {
                if(gameObject.tag.Equals("A")) {
                    gameManager.UpdateGunnerASkill_2(Skill_2_CD);
                }
                else if(gameObject.tag.Equals("B")) {
                    gameManager.UpdateGunnerBSkill_2(Skill_2_CD);
                }
                HaveSkill_2 = false;
                StartCoroutine(BeingUseSkill_2());
                StartCoroutine(WaitSkill_2());
            }

        }

        /// <summary>
        /// Without a SoliderShoot component nothing changes, though the cooldown is still spent.
        /// The cooldown starts together with the effect, so if Skill_2_CD is shorter than
        /// Skill_2_Duration a new use can raise the rate again before the first one is undone.
        /// </summary>
        IEnumerator BeingUseSkill_2() {
            if(GetComponent<SoliderShoot>() != null) {
                GetComponent<SoliderShoot>().IncreaseRadio(shootRadio);
                yield return new WaitForSeconds(Skill_2_Duration);
                GetComponent<SoliderShoot>().DecreaseRadio(shootRadio);
            }
        }

        IEnumerator WaitSkill_2() {
            yield return new WaitForSeconds(Skill_2_CD);
            HaveSkill_2 = true;
        }




    }
}
