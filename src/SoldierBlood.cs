/*
 * Holds a soldier's hit points, shield and defence, and applies damage and buffs to them. Start
 * picks one of two respawn points from the soldier's name and fetches CreateManager and
 * ScoreManager from the View object. Each damage path ignores hits once HP is not above zero. On
 * death it credits the score for the soldier's tag, asks CreateManager to revive a soldier with
 * the same name and tag at the chosen point, then destroys this object. Timed buffs run as
 * coroutines that undo exactly what they added.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace XXFrameWork
{
    /// <summary>
    /// 士兵的血量管理
    /// </summary>
    public class SoldierBlood : MonoBehaviour
    {
        /// <summary>
        /// The two possible respawn points for this soldier; a name not matched in Start leaves
        /// both at the origin.
        /// </summary>
        private Vector3 firstPosition;
        private Vector3 secendPosition;
        /// <summary>
        /// Respawn point chosen once in Start and handed to Revive on death.
        /// </summary>
        private Vector3 startPosition;
        [SerializeField]
        [Tooltip("士兵最大血量")]
        float MaxHP;//士兵的最大血量

        [SerializeField]
        [Tooltip("士兵血量")]
        float HP;//士兵的血量

        [SerializeField]
        [Tooltip("最大防御力")]
        float MaxDefenseCapability;//士兵最大的防御力

        [SerializeField]
        [Tooltip("防御力")]
        float defenseCapability;//士兵的防御力
        /// <summary>
        /// Absorbed before HP by bullet and mine damage, but not by fire.
        /// </summary>
        [SerializeField]
        [Tooltip("护盾")]
        float shield;//士兵的护盾

        CreateManager createManager;//士兵的创建管理器
        ScoreManager scoreManager;//比分管理器

        // Start is called before the first frame update
        void Start()
        {
            // Spawn points come from the exact object name; team A's sit near z 1.5 to 5 and team
            // B's near z 35 to 38.5.
            if(gameObject.name.Equals("GunnerA"))
            {
                firstPosition = new Vector3(1.5f, 0, 1.5f);
                secendPosition = new Vector3(38.5f, 0, 1.5f);
            }else if(gameObject.name.Equals("HurlerA"))
            {
                firstPosition = new Vector3(5f, 0, 1.5f);
                secendPosition = new Vector3(35f, 0f, 1.5f);
            }
            else if (gameObject.name.Equals("MedicA"))
            {
                firstPosition = new Vector3(1.5f, 0, 5f);
                secendPosition = new Vector3(38.5f, 0f, 5f);
            }
            else if (gameObject.name.Equals("GunnerB"))
            {
                firstPosition = new Vector3(38.5f, 0, 38.5f);
                secendPosition = new Vector3(1.5f, 0f, 38.5f);
            }
            else if (gameObject.name.Equals("HurlerB"))
            {
                firstPosition = new Vector3(35f, 0, 38.5f);
                secendPosition = new Vector3(5f, 0f, 38.5f);
            }
            else if (gameObject.name.Equals("MedicB"))
            {
                firstPosition = new Vector3(38.5f, 0, 35);
                secendPosition = new Vector3(1.5f, 0f, 35f);
            }

            // Range with int arguments excludes the upper bound, so num is 0 or 1 with even odds.
            int num = UnityEngine.Random.Range(0, 2);
            if(num==0)
            {
                startPosition = firstPosition;
            }else if(num==1)
            {
                startPosition = secendPosition;
            }

            GameObject temp = GameObject.Find("View");
            createManager = temp.GetComponent<CreateManager>();
            scoreManager = temp.GetComponent<ScoreManager>();
        }

        /// <summary>
        /// 子弹对士兵造成血量减少
        /// </summary>
        /// <param name="rec">子弹的攻击力</param>
        public void BloodReduceByBullet(float rec)
        {
            // Because of this guard, a soldier already at or below zero, still present until the
            // end of the frame, takes no more hits and cannot be scored twice.
            if(HP>0)
            {
                //如果每人的护盾值大于子弹的伤害 就把子弹的伤害全部扣除 把伤害置为0
                if(shield>rec)
                {
                    shield -= rec;
                    rec = 0;
                }
                //如果士兵的护盾值不足以抵消子弹的伤害 那么就将子弹伤害扣除一部分士兵的护盾 剩余部分正常造成伤害
                else
                {
                    // Example: shield 10 and rec 30 leave rec 20 and shield 0; with
                    // defenseCapability 5 of MaxDefenseCapability 10, HP then drops by 20*0.5=10.
                    // A shield equal to rec also lands here, giving rec 0.
                    rec -= shield;
                    shield = 0;
                }
                //计算伤害时要考虑士兵自身的防御力 防御力超过最大值时伤害为0 不会回血
                HP -= rec * Mathf.Max(0, 1 - defenseCapability / MaxDefenseCapability);
                //如果血量减为0了 进行Revive函数调用，实现重生
                if (HP <= 0)
                {
                    if (gameObject.tag.Equals("A"))
                    {
                        scoreManager.playerADead();
                    }
                    else if (gameObject.tag.Equals("B"))
                    {
                        scoreManager.playerBDead();
                    }
                    // Revive gets this soldier's name, tag and respawn point before the object is
                    // destroyed.
                    createManager.Revive(gameObject.name, gameObject.tag, startPosition);
                    Destroy(gameObject);
                }
            }
        }

        /// <summary>
        /// 被火焰技能伤害
        /// </summary>
        /// <param name="rec">火焰伤害值</param>
        public void HurtByFire(float rec)
        {
            if (HP > 0)
            {
                // Fire skips both shield and defence and takes HP off directly.
                HP -= rec;
                //如果血量减为0了 进行Revive函数调用，实现重生
                if (HP <= 0)
                {
                    if (gameObject.tag.Equals("A"))
                    {
                        scoreManager.playerADead();
                    }
                    else if (gameObject.tag.Equals("B"))
                    {
                        scoreManager.playerBDead();
                    }
                    createManager.Revive(gameObject.name, gameObject.tag, startPosition);
                    Destroy(gameObject);
                }
            }
        }

        /// <summary>
        /// 地雷造成的伤害减少
        /// </summary>
        /// <param name="rec">爆炸造成的伤害值</param>
        public void HurtByMine(float rec)
        {
            if (HP > 0)
            {
                //如果每人的护盾值大于地雷的伤害 就把地雷的伤害全部扣除 把伤害置为0
                if (shield > rec)
                {
                    shield -= rec;
                    rec = 0;
                }
                //如果士兵的护盾值不足以抵消地雷的伤害 那么就将地雷伤害扣除一部分士兵的护盾 剩余部分正常造成伤害
                else
                {
                    rec -= shield;
                    shield = 0;
                }
                // Mine damage is cut by the shield but, unlike bullet damage, not by defence.
                HP -= rec;
                //如果血量减为0了 进行Revive函数调用，实现重生
                if (HP <= 0)
                {
                    if (gameObject.tag.Equals("A"))
                    {
                        scoreManager.playerADead();
                    }
                    else if (gameObject.tag.Equals("B"))
                    {
                        scoreManager.playerBDead();
                    }
                    createManager.Revive(gameObject.name, gameObject.tag, startPosition);
                    Destroy(gameObject);
                }
            }
        }

        /// <summary>
        /// 增益球技能导致减益
        /// </summary>
        /// <param name="rec">防御力减少的值</param>
        public void DefenseCapabilityReduce(float rec)
        {
            // Used as a pair with the increase below; the result is not clamped, so it can go
            // negative or above the maximum; above it, bullets do no damage.
            defenseCapability -= rec;
        }

        /// <summary>
        /// 增益球技能导致的增益
        /// </summary>
        /// <param name="rec">防御力增加的值</param>
        public void DefenseCapabilityIncrease(float rec)
        {
            defenseCapability += rec;
        }

        /// <summary>
        /// 药剂的增益减益
        /// </summary>
        /// <param name="rec">增加的值</param>
        /// <param name="time">增益时间</param>
        public void IncreaseDefence(float rec,float time)
        {
            StartCoroutine(BeingIncreaseDefence(rec,time));
        }

        /// <summary>
        /// 药剂的增益减益效果
        /// </summary>
        /// <param name="rec">增加的值</param>
        /// <param name="time">增加的时间</param>
        /// <returns></returns>
        IEnumerator BeingIncreaseDefence(float rec, float time)
        {
            // The same rec is added and later removed, so overlapping potions stack and each
            // removes only its own share; if the object is destroyed during the wait, the
            // coroutine ends with it.
            DefenseCapabilityIncrease(rec);
            yield return new WaitForSeconds(time);
            DefenseCapabilityReduce(rec);
        }

        /// <summary>
        /// 士兵护盾的增加
        /// </summary>
        /// <param name="rec">增加的护盾值</param>
        public void ShieldIncrease(float rec)
        {
            // Sets the shield to rec rather than adding to it, so a new shield replaces whatever
            // was left.
            shield = rec;
        }
        
        /// <summary>
        /// 药剂的血量恢复
        /// </summary>
        /// <param name="rec"></param>
        public void HPIncrease(float rec)
        {
            HP += rec;
            // Healing is capped at MaxHP: HP 80 plus 50 with MaxHP 100 gives 100.
            if(HP>MaxHP)
            {
                HP = MaxHP;
            }
        }

        /// <summary>
        /// 当前血量系数
        /// </summary>
        /// <returns>血量系数</returns>
        public float GetHP()
        {
            return HP;
        }

        /// <summary>
        /// 最大血量系数
        /// </summary>
        /// <returns>最大血量系数</returns>
        public float GetMaxHP()
        {
            return MaxHP;
        }
        
        // Update is called once per frame
        void Update()
        {
            //效果演示
            if (Input.GetKeyUp(KeyCode.R))
            {
                // Demo key: releasing R deals 30 bullet damage, and only to the soldier named
                // GunnerB.
                if(gameObject.name.Equals("GunnerB"))
                {
                    BloodReduceByBullet(30);
                }
            }
        }
    }
}
