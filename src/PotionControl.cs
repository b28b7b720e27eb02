/*
 * Gives a random effect to the nearest soldier that touches the potion, then schedules a
 * replacement at the same spot. Start records the spawn position and finds CreateManager and
 * GameUIManager. Trigger entries by objects carrying SoldierBlood are collected, and GetPotion
 * picks the closest one. Unlike the coin, a soldier with any tag qualifies. That soldier gets one
 * of five effects, the UI is told, a respawn is requested at the stored position, and the potion
 * is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace XXFrameWork
{
    public class PotionControl : MonoBehaviour
    {
        private CreateManager createManager;
        /// <summary>
        /// Captured in Start, so the respawn uses the position where this potion first appeared.
        /// </summary>
        private Vector3 startPosition;
        private List<Collider> colliders;

        [SerializeField,Tooltip("治疗量")] float healingPower;
        [SerializeField, Tooltip("攻击力提升量")] float attackPower;
        [SerializeField, Tooltip("射速提升量")] float attackSpeedPower;
        [SerializeField, Tooltip("防御力提升量")] float defensePower;
        [SerializeField, Tooltip("速度提升量")] float moveSpeedPower;

        /// <summary>
        /// Duration passed to the four timed boosts. Healing takes no duration.
        /// </summary>
        [SerializeField, Tooltip("属性提升时间")] float powerTime;

        private GameUIManager gameUIManager;
        // Set when taken, so a soldier entering before Destroy takes effect gets nothing.
        private bool IsGet = false;

        // Start is called before the first frame update
        void Start()
        {
            createManager = GameObject.Find("View").GetComponent<CreateManager>();
            startPosition = transform.position;
            colliders = new List<Collider>();
            gameUIManager = GameObject.Find("GameCanvas").GetComponent<GameUIManager>();
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.GetComponent<Collider>() != null && other.GetComponent<SoldierBlood>() != null && !IsGet)//人物才会触发
            {
                colliders.Add(other);
                GetPotion();
            }
        }

        public void GetPotion()
        {
            if (colliders.Count == 0)
            {
                return;
            }
            float min = float.MaxValue;
            GameObject soldier = null;
            foreach (var c in colliders)
            {
                //找到最近的collider
                if (Vector3.Distance(gameObject.transform.position, c.transform.position) < min)
                {
                    min = Vector3.Distance(gameObject.transform.position, c.transform.position);
                    soldier = c.gameObject;
                }
            }
            if (soldier != null)
            {
                IsGet = true;
                // The int overload excludes the upper bound, so seed is 0 to 4, each with a 1 in 5
                // chance. For example, seed 2 boosts fire rate.
                int seed = Random.Range(0, 5);
                if (seed == 0)
                {
                    soldier.GetComponent<SoldierBlood>().HPIncrease(healingPower);
                    gameUIManager.UpdateString("[" + soldier.name + "]拾取了药剂，恢复了血量");
                }
                else if (seed == 1)
                {
                    soldier.GetComponent<SoliderShoot>().IncreaseAttack(attackPower, powerTime);
                    gameUIManager.UpdateString("[" + soldier.name + "]拾取了药剂，攻击力提升");
                }
                else if (seed == 2)
                {
                    soldier.GetComponent<SoliderShoot>().PotionIncreaseRadio(attackSpeedPower, powerTime);
                    gameUIManager.UpdateString("[" + soldier.name + "]拾取了药剂，射速提升");
                }
                else if (seed == 3)
                {
                    soldier.GetComponent<SoldierBlood>().IncreaseDefence(defensePower, powerTime);
                    gameUIManager.UpdateString("[" + soldier.name + "]拾取了药剂，防御力提升");
                }
                else if (seed == 4)
                {
                    // Accelerate takes the duration first and the amount second, the reverse of
                    // the other timed calls.
                    soldier.GetComponent<SoldierMove>().Accelerate(powerTime,moveSpeedPower);
                    gameUIManager.UpdateString("[" + soldier.name + "]拾取了药剂，移速提升");
                }
                // Requested before Destroy. The delay runs as a coroutine on CreateManager, not on
                // this object, so the respawn still happens once the potion is gone.
                createManager.RefreshPotion(startPosition);
                Destroy(gameObject);//消失
            }
        }
    }
}
