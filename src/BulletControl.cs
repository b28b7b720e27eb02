/*
 * Damages an enemy soldier or destroys itself on a wall when its trigger is entered, reading teams
 * from the tags "A" and "B".
 */
using UnityEngine;

namespace XXFrameWork {
    //子弹的行为
    public class BulletControl : MonoBehaviour {
        [SerializeField]
        [Tooltip("子弹伤害")]
        private float attack;   //子弹伤害
        private bool IsWall = false;   //经过墙标志位(防止穿墙)

        /// <summary>
        /// The flag makes the first handled hit win: once an enemy or wall has been processed,
        /// later triggers before the deferred Destroy takes effect do nothing.
        /// </summary>
        private void OnTriggerEnter(Collider other) {
            //对角色A、B的敌对造成伤害
            if((gameObject.tag.Equals("A") && other.tag.Equals("B")) || (gameObject.tag.Equals("B") && other.tag.Equals("A"))) {
                if(other.GetComponent<SoldierBlood>() != null && !IsWall) {
                    IsWall = true;
                    other.gameObject.GetComponent<SoldierBlood>().BloodReduceByBullet(attack);
                    Destroy(this.gameObject);
                    return;
                }
            }
            //碰到墙
            if(other.name.Contains("Wall") && !IsWall) {
                IsWall = true;
                Destroy(this.gameObject);
            }
        }

        //设置子弹的伤害
        public void setAttack(float attack) {
            this.attack = attack;
        }
    }
}
