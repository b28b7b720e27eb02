/*
 * Fires bullets at an XZ target and handles buffs to attack speed and attack power. soliderShoot
 * rejects targets more than 20 units away. Otherwise, if no shot is cooling down, it stops the
 * soldier through SoldierMove and starts BeingShoot. BeingShoot turns to the target, spawns a
 * tagged bullet carrying the current attack, waits shutTime/shutRadio seconds and then hands
 * movement back. Changes to attack speed scale shutRadio and the animator speed together and push
 * the animator speed to the Animator parameter named by animatorName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace XXFrameWork
{
    /// <summary>
    /// 士兵射击相关代码
    /// </summary>
    public class SoliderShoot : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("子弹预制体")]
        GameObject bulletPreb;//子弹预制体

        [SerializeField]
        [Tooltip("攻击力")]
        float attack;//攻击力

        [SerializeField]
        [Tooltip("子弹攻击间隔时间")]
        float shutTime;//子弹攻击间隔时间

        /// <summary>
        /// Divides shutTime to give the wait between shots: shutTime 1 and shutRadio 2 mean one
        /// shot every 0.5 seconds.
        /// </summary>
        [SerializeField]
        [Tooltip("子弹攻击速率")]
        float shutRadio;//子弹攻击速率值 初始可设置为1

        [SerializeField]
        [Tooltip("子弹的飞行速度")]
        float speed;//子弹的飞行速度 浮点类型

        /// <summary>
        /// Cleared for the whole wait in BeingShoot, so calls made during a cooldown are dropped,
        /// not queued.
        /// </summary>
        private bool CanShoot;
        private SoldierMove soldierMove;
        private Animator animator;
        private AnimatorControl animatorControl;
        private string animatorName;
        /// <summary>
        /// Kept in step with shutRadio, so animations speed up by the same factor as firing.
        /// </summary>
        private float animatorSpeed;

        // Start is called before the first frame update
        void Start()
        {
            CanShoot = true;
            soldierMove = GetComponent<SoldierMove>();
            animator = GetComponent<Animator>();
            animatorControl = GetComponent<AnimatorControl>();
            animatorName = "AnimatorSpeed";
            animatorSpeed = 1;
        }
        //效果演示
        // Update is called once per frame
        void Update()
        {
            // Demo controls: only the object named GunnerA reacts; A, S and D aim at the enemy
            // gunner, hurler and medic, and F aims at the fixed point (1, 10).
            if (gameObject.name.Equals("GunnerA"))
            {
                if (Input.GetKeyDown(KeyCode.A))
                {
                    GameObject temp = GameObject.Find("GunnerB");
                    //对手已死亡等待复活时找不到 不射击
                    if (temp != null)
                    {
                        soliderShoot(temp.transform.position.x, temp.transform.position.z);
                    }
                }
                else if (Input.GetKeyDown(KeyCode.S))
                {
                    GameObject temp = GameObject.Find("HurlerB");
                    if (temp != null)
                    {
                        soliderShoot(temp.transform.position.x, temp.transform.position.z);
                    }
                }
                else if (Input.GetKeyDown(KeyCode.D))
                {
                    GameObject temp = GameObject.Find("MedicB");
                    if (temp != null)
                    {
                        soliderShoot(temp.transform.position.x, temp.transform.position.z);
                    }
                }
                else if(Input.GetKeyDown(KeyCode.F))
                {
                    soliderShoot(1,10);
                }
            }
        }

        /// <summary>
        /// 射击方法
        /// </summary>
        /// <param name="targetX">目标人的X轴坐标</param>
        /// <param name="targetZ">目标人的Z轴坐标</param>
        public void soliderShoot(float targetX, float targetZ)
        {
            //限制子弹的射程距离为20
            if(Vector3.Distance(new Vector3(targetX,transform.position.y,targetZ),transform.position)>20)
            {
                // Range is measured in the XZ plane, since the target is given the shooter's own
                // height; an out-of-range call neither stops the soldier nor starts the cooldown.
                return;
            }
            if (CanShoot)
            {
                soldierMove.SetMoveFalse();
                //开启协程等待
                StartCoroutine(BeingShoot(targetX, targetZ));
            }
        }

        /// <summary>
        /// 射击的具体效果
        /// </summary>
        /// <param name="targetX">目标人的X轴坐标</param>
        /// <param name="targetZ">目标人的Z轴坐标</param>
        /// <returns></returns>
        IEnumerator BeingShoot(float targetX,float targetZ)
        {
            CanShoot = false;//关闭实例化的发射

            transform.LookAt(new Vector3(targetX, transform.position.y, targetZ));//看向目标的位置信息
            // The velocity points flat from shooter to target with magnitude speed, whatever the
            // target's distance.
            Vector3 angle = new Vector3(targetX - transform.position.x, 0, targetZ - transform.position.z).normalized;
            angle *= speed;//单位向量乘以子弹的飞行速度
            Vector3 pos = transform.position + transform.forward * 0.1f;//让小球发射的位置相对于角色来说在旁边
            pos.y = 1;//让小球发射的位置合理
            //实例化子弹 并对子弹的各种参数进行赋值
            GameObject temp = Instantiate(bulletPreb, pos, Quaternion.LookRotation(transform.forward));
            temp.GetComponent<Rigidbody>().velocity = angle;
            //加入标志 以防同一队伍士兵之间进行互相伤害
            temp.tag = gameObject.tag;
            //将士兵的攻击力传到Bullet里
            temp.GetComponent<BulletControl>().setAttack(attack);
            if(GetComponent<AnimatorControl>()!=null)
            {
                animatorControl.PlayShoot();
            }
            //等待攻击间隔 开启新的子弹发射 开启士兵的移动
            yield return new WaitForSeconds(shutTime / shutRadio);
            // Retargeting to the current position drops any destination held before the shot, so
            // the next FixedUpdate finds the soldier already there, stops it and shows idle.
            soldierMove.moveToTarget(transform.position.x, transform.position.z);
            CanShoot = true;
            soldierMove.SetMoveTrue();
            if(GetComponent<AnimatorControl>()!=null)
            {
                // IsRun can still be true from walking before the shot; in that case walk replays
                // until the next FixedUpdate reaches the target and switches to idle.
                if(soldierMove.GetIsRun())
                {
                    animatorControl.PlayWalk();
                }else
                {
                    animatorControl.PlayIdea();
                    soldierMove.SetIsRunFalse();
                }
            }
        }

        /// <summary>
        /// 增益球的效果增加攻速
        /// </summary>
        /// <param name="num">增加的值</param>
        public void IncreaseRadio(float num)
        {
            // Lasts until DecreaseRadio divides by the same num: IncreaseRadio(2) followed by
            // DecreaseRadio(2) restores both values.
            shutRadio *= num;
            animatorSpeed *= num;
            changeAnimatorSpeed();
        }

        /// <summary>
        /// 减益球的效果减少攻速
        /// </summary>
        /// <param name="num">减少的值</param>
        public void DecreaseRadio(float num)
        {
            shutRadio /= num;
            animatorSpeed /= num;
            changeAnimatorSpeed();
        }

        /// <summary>
        /// 增益球的效果增加攻击力
        /// </summary>
        /// <param name="num">增加的值</param>
        /// <param name="time">增加的时间</param>
        public void IncreaseAttack(float num,float time)
        {
            StartCoroutine(BeingIncreaseAttack(num,time));
        }

        /// <summary>
        /// 增益球的效果增加攻击力具体实现
        /// </summary>
        /// <param name="num">增加的值</param>
        /// <param name="time">增加的时间</param>
        /// <returns></returns>
        IEnumerator BeingIncreaseAttack(float num, float time)
        {
            // Added and removed by the same amount, so overlapping boosts stack and each takes
            // back only its own share.
            attack += num;
            yield return new WaitForSeconds(time);
            attack -= num;
        }

        /// <summary>
        /// 药剂增加攻速的效果
        /// </summary>
        /// <param name="num">增加攻速的值</param>
        /// <param name="time">增益时间</param>
        public void PotionIncreaseRadio(float num, float time)
        {
            StartCoroutine(BeingIncreaseRadio(num,time));
        }

        /// <summary>
        /// 药剂增加攻速的具体效果
        /// </summary>
        /// <param name="num">增加攻速的值</param>
        /// <param name="time">增益时间</param>
        /// <returns></returns>
        IEnumerator BeingIncreaseRadio(float num, float time)
        {
            // Timed form of IncreaseRadio and DecreaseRadio: the factor applies for time seconds
            // and is then divided out.
            shutRadio *= num;
            animatorSpeed *= num;
            changeAnimatorSpeed();
            yield return new WaitForSeconds(time);
            shutRadio /= num;
            animatorSpeed /= num;
            changeAnimatorSpeed();
        }
        /// <summary>
        /// 动画速度的影响
        /// </summary>
        public void changeAnimatorSpeed()
        {
            // Hashes the parameter name on every call and sets it as a float on this object's
            // Animator.
            animator.SetFloat(Animator.StringToHash(animatorName), animatorSpeed);
        }
    }
}
