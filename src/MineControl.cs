/*
 * A mine that explodes when an enemy soldier first enters its trigger. The explosion gathers enemy
 * soldiers that have a SoldierBlood inside a sphere of radius mineDistance and are not hidden from
 * the mine by a Wall-layer collider. It slows those with a SoldierMove, deals damage that falls
 * off linearly with horizontal distance, spawns the effect and destroys the mine. Teams are read
 * from the tags "A" and "B" on both the mine and the soldier.
 */
using System.Collections.Generic;
using UnityEngine;

namespace XXFrameWork
{
    /// <summary>
    /// 地雷的触发方式：碰撞
    /// 地雷包含效果：爆炸特效、伤害、减速
    /// </summary>
    public class MineControl : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("地雷爆炸特效")]
        GameObject mineEffect;//地雷爆炸特效

        [SerializeField]
        [Tooltip("地雷的伤害")]
        float mineAttack;//地雷爆炸的伤害

        [SerializeField]
        [Tooltip("爆炸范围")]
        float mineDistance;//地雷爆炸的影响范围

        [SerializeField]
        [Tooltip("减速倍率")]
        float mineDecay;//地雷爆炸对士兵的速度有一个缩减

        [SerializeField]
        [Tooltip("减速秒数")]
        float mineDecayTime;//缩减速率的时间

        /// <summary>
        /// Names gathered for one explosion; each soldier is looked up again by name with
        /// GameObject.Find before it is hurt.
        /// </summary>
        private List<string> soldierNames;
        /// <summary>
        /// Set on the first enemy contact; Destroy only takes effect at the end of the frame, so
        /// this stops a second enemy entering in the same frame from setting off the blast again.
        /// </summary>
        private bool IsBoom;

        // Start is called before the first frame update
        void Start()
        {
            soldierNames = new List<string>();
            IsBoom = false;
        }

        /// <summary>
        /// 地雷遇到人爆炸
        /// </summary>
        /// <param name="other">接触的物体</param>
        private void OnTriggerEnter(Collider other)
        {
            //队伍A的地雷遇到队伍B的士兵
            if (gameObject.tag.Equals("A") && other.tag.Equals("B")&&!IsBoom)
            {
                IsBoom = true;
                MineHurt();
            }
            //队伍B的地雷遇到队伍A的士兵
            else if (gameObject.tag.Equals("B") && other.tag.Equals("A")&&!IsBoom)
            {
                IsBoom = true;
                MineHurt();
            }
        }

        /// <summary>
        /// 地雷效果的执行
        /// </summary>
        public void MineHurt()
        {
            Collider[] colliders = Physics.OverlapSphere(gameObject.transform.position, mineDistance);
            if(gameObject.tag.Equals("A"))
            {
                foreach(Collider temp in colliders)
                {
                    //找到碰撞体周围的敌方角色，并加入到solider的数组里。并且不是角色不存在墙壁遮挡。
                    if(temp.tag.Equals("B")&&temp.gameObject.GetComponent<SoldierBlood>()!=null&&!isThroughWall(gameObject,temp.gameObject))
                    {
                        soldierNames.Add(temp.gameObject.name);
                    }
                }
            }
            else if(gameObject.tag.Equals("B"))
            {
                foreach (Collider  temp in colliders)
                {
                    if (temp.tag.Equals("A")&&temp.gameObject.GetComponent<SoldierBlood>()!=null&&!isThroughWall(gameObject,temp.gameObject))
                    {
                        soldierNames.Add(temp.gameObject.name);
                    }
                }
            }
            //遍历士兵列表 并且对士兵进行伤害和范围
            foreach (string name in soldierNames)
            {
                GameObject soldierTemp = GameObject.Find(name);
                // Distance is taken in the XZ plane only, ignoring height; with mineAttack 100 and
                // mineDistance 5, a soldier 2 units away takes 100*(1-2/5)=60 and one at the
                // centre takes the full 100.
                float tempX = soldierTemp.transform.position.x - gameObject.transform.position.x;
                float tempZ = soldierTemp.transform.position.z - gameObject.transform.position.z;
                //求出地雷爆炸范围内每一个士兵距离地雷爆炸位置的距离
                float distance = Mathf.Sqrt(tempX * tempX + tempZ * tempZ);
                //求出地雷爆炸对每一个士兵的伤害
                float tempHurt = mineAttack*(1-distance/mineDistance);
                if(soldierTemp.GetComponent<SoldierMove>()!=null)
                {
                    soldierTemp.GetComponent<SoldierMove>().SlowDown(mineDecayTime,mineDecay);
                }
                if (soldierTemp.GetComponent<SoldierBlood>()!=null)
                {
                    soldierTemp.GetComponent<SoldierBlood>().HurtByMine(tempHurt);
                }
            }
            //显示出一个特效
            Instantiate(mineEffect, transform.position, Quaternion.identity);
            // The mine removes itself after one blast, so it can fire only once.
            Destroy(gameObject);

        }

        /// <summary>
        /// Returns true when a ray from objA toward objB, cut off at the distance between them,
        /// hits anything on the Wall layer; a wall beyond objB does not count.
        /// </summary>
        private bool isThroughWall(GameObject objA, GameObject objB)
        {
            //两个物体之间的位置向量 objB-objA就是 指向objB的位置向量
            Vector3 forward = objB.transform.position - objA.transform.position;
            //检测墙壁所在的Wall图层
            LayerMask layerMask = LayerMask.GetMask("Wall");
            //方向  距离  图层  进行检测，返回值为bool型，代表着是否通过上述条件检测到物体
            if (Physics.Raycast(objA.transform.position, forward, forward.magnitude, layerMask))
            {
                //检测到物体
                return true;
            }
            else//未检测到
            {
                return false;
            }
        }
    }
}
