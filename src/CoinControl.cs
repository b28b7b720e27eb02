/*
 * Credits a coin to the team of the nearest soldier that has touched it. Start looks up the score,
 * spawn and UI managers on the scene objects named "View" and "GameCanvas". Each trigger entry by
 * an object carrying SoldierBlood is recorded, and GetCoin picks the closest recorded collider.
 * When that collider is tagged A or B, it adds the team's score, posts a UI message, has
 * CreateManager schedule the next coin, and then destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

namespace XXFrameWork
{
    public class CoinControl : MonoBehaviour
    {
        private CreateManager createManager;
        private ScoreManager scoreManager;
        /// <summary>
        /// Keeps every qualifying collider that has entered, so the nearest of them decides, which
        /// may not be the one that just arrived.
        /// </summary>
        private List<Collider> colliders;
        private GameUIManager gameUIManager;
        // Set when taken, so a soldier entering before Destroy takes effect gets nothing.
        private bool IsGet = false;

        // Start is called before the first frame update
        void Start()
        {
            createManager = GameObject.Find("View").GetComponent<CreateManager>();
            scoreManager = GameObject.Find("View").GetComponent<ScoreManager>();
            colliders = new List<Collider>();
            gameUIManager = GameObject.Find("GameCanvas").GetComponent<GameUIManager>();
        }

        //压在上面即获得该金币 
        private void OnTriggerEnter(Collider other)
        {
            if (other.GetComponent<Collider>() != null && other.GetComponent<SoldierBlood>() != null && !IsGet)//人物才会触发
            {
                colliders.Add(other);
                GetCoin();
            }
        }

        public void GetCoin()
        {
            if(colliders.Count == 0)
            {
                return;
            }
            // Starts at float.MaxValue so the first collider in the list always becomes the
            // nearest.
            float min = float.MaxValue;
            string tag = null;
            foreach (var c in colliders)
            {
                //找到最近的collider
                if(Vector3.Distance(gameObject.transform.position,c.transform.position) < min)
                {
                    min = Vector3.Distance(gameObject.transform.position, c.transform.position);
                    tag = c.tag;
                }
            }
            if (tag != null)
            {
                // A nearest collider with any other tag gives nothing and leaves IsGet false, so a
                // later entry can still take the coin.
                if (tag.Equals("A") || tag.Equals("B"))
                {
                    IsGet = true;
                    scoreManager.GetCoinScore(tag);
                    gameUIManager.UpdateString("阵营[" + tag + "]获取了金币");
                    // The delayed spawn coroutine runs on CreateManager, so it still completes
                    // after this coin is destroyed.
                    createManager.RefreshCoin();
                    Destroy(gameObject);//消失
                }
                
            }
        }
    }
}
