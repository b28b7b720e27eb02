/*
 * Moves a soldier across the ground plane toward a target set by moveToTarget, turning it smoothly
 * and switching between walk and idle animations. FixedUpdate drives the motion only while both
 * CanMove and shouldMove are true. The shooting code clears CanMove to pause the soldier without
 * losing its target, and reaching within 0.3 units of the target clears shouldMove. Speed effects
 * from mines and buff items are timed coroutines that multiply the speed and later divide the same
 * factor back out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace XXFrameWork
{
    /// <summary>
    /// 士兵的运动
    /// </summary>
    public class SoldierMove : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("人物移动速度")]
        float SoldierSpeed;//角色的移动速度

        private Rigidbody rb;
        /// <summary>
        /// False while another action, such as shooting, holds the soldier still; the pending
        /// target is kept.
        /// </summary>
        private bool CanMove;
        private bool shouldMove;
        private float targetX;
        private float targetZ;
        private AnimatorControl animatorControl;
        /// <summary>
        /// Tracks whether the walk animation was started, so PlayWalk is called once per move
        /// rather than on every physics step.
        /// </summary>
        private bool IsRun;
        // Start is called before the first frame update
        void Start()
        {
            rb = GetComponent<Rigidbody>();
            // The target starts at the current position, so the soldier stands still until it is
            // given a destination.
            targetX = transform.position.x;
            targetZ = transform.position.z;
            CanMove = true;
            shouldMove = false;
            animatorControl = GetComponent<AnimatorControl>();
            IsRun = false;
        }

        void FixedUpdate()
        {
            // The distance check lifts the target to the soldier's own height, so only the XZ
            // distance counts.
            if (CanMove && shouldMove)
            {
                //距离大于零点三的时候就代表还没到达目的地
                if (Vector3.Distance(transform.position, new Vector3(targetX, transform.position.y, targetZ)) >= 0.3f)
                {
                    //方向向量
                    Vector3 direction = new Vector3(targetX - transform.position.x, 0, targetZ - transform.position.z);
                    //旋转矩阵
                    Quaternion targetRoation = Quaternion.LookRotation(direction);
                    //角色顺滑的改变方向
                    transform.rotation = Quaternion.Slerp(transform.rotation, targetRoation, 10 * Time.deltaTime);

                    //angle是direction的方向 SoldierSpeed是小球运动的速度大小 是向量
                    Vector3 angle = direction.normalized * SoldierSpeed ;
                    //rb.velocity 是3维向量，分别代表XYZ方向上的速度分量。改变Y轴上的速度为rb.velocity.y 原来的速度 而不是系数乘以时间乘以速度矢量方向
                    rb.velocity = new Vector3(angle.x, rb.velocity.y, angle.z);
                    if (GetComponent<AnimatorControl>() != null&&!IsRun)
                    {
                        IsRun = true;
                        animatorControl.PlayWalk();
                    }
                    
                }
                else
                {
                    // On arrival the whole velocity, including the vertical part, is set to zero.
                    shouldMove = false;
                    rb.velocity = Vector3.zero;
                    if(GetComponent<AnimatorControl>()!=null)
                    {
                        IsRun = false;
                        animatorControl.PlayIdea();
                    }
                }
            }
        }

        /// <summary>
        /// 根据x,z坐标位置进行移动
        /// </summary>
        /// <param name="X">x坐标</param>
        /// <param name="Z">z坐标</param>
        public void moveToTarget(float X, float Z)
        {
            // Only stores the target; the move itself happens over later FixedUpdate calls.
            shouldMove = true;
             targetX = X;
             targetZ = Z;
        }

        /// <summary>
        /// IsRun赋值为false
        /// </summary>
        public void SetIsRunFalse()
        {
            // Lets the shooting code reset the walk flag after it shows the idle animation, so the
            // next move plays walk again.
            IsRun = false;
        }

        /// <summary>
        /// 地雷的减速技能
        /// </summary>
        /// <param name="slowTime">减速时间</param>
        /// <param name="SpeedReduce">减速倍率</param>
        public void SlowDown(float slowTime,float SpeedReduce)
        {
            StartCoroutine(BeingSlow(slowTime,SpeedReduce));
        }

        /// <summary>
        /// 地雷减速具体效果
        /// </summary>
        /// <param name="slowTime">减速时间</param>
        /// <param name="SpeedReduce">减速倍率</param>
        /// <returns></returns>
        IEnumerator BeingSlow(float slowTime,float SpeedReduce)
        {
            // Multiplying and dividing by the same factor lets overlapping effects end in any
            // order: speed 4 under a 0.5 slow and a 2x boost is 4*0.5*2=4 while both run, and it
            // returns to 4 after both end, whichever ends first.
            SoldierSpeed *= SpeedReduce;
            yield return new WaitForSeconds(slowTime);
            SoldierSpeed /= SpeedReduce;
        }

        /// <summary>
        /// 增益球的加速技能
        /// </summary>
        /// <param name="accelerateTime">加速时间</param>
        /// <param name="SpeedIncrease">加速倍率</param>
        public void Accelerate(float accelerateTime, float SpeedIncrease)
        {
            StartCoroutine(BeingAccelerate(accelerateTime, SpeedIncrease));
        }

        /// <summary>
        /// 增益球具体加速效果
        /// </summary>
        /// <param name="accelerateTime">加速时间</param>
        /// <param name="SpeedIncrease">加速倍率</param>
        /// <returns></returns>
        IEnumerator BeingAccelerate(float accelerateTime, float SpeedIncrease)
        {
            SoldierSpeed *= SpeedIncrease;
            yield return new WaitForSeconds(accelerateTime);
            SoldierSpeed /= SpeedIncrease;
        }

        /// <summary>
        /// 设置可以移动true
        /// </summary>
        public void SetMoveTrue()
        {
            CanMove = true;
        }

        /// <summary>
        /// 设置可以移动false
        /// </summary>
        public void SetMoveFalse()
        {
            CanMove = false;
            //停下 以免沿原速度继续滑动
            rb.velocity = Vector3.zero;
        }

        public bool GetIsRun()
        {
            return IsRun;
        }
    }
}
