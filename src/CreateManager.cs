/*
 * Respawns dead soldiers and schedules new coins and potions after configured delays, each through
 * a coroutine on this component. Revive maps the soldier's name to one of three prefabs by
 * substring and removes the old entry from GameManager at once. After reviveTime it instantiates
 * that prefab with the same tag, reports the respawn to ScoreManager and registers the new object
 * with GameManager. RefreshCoin and RefreshPotion only wait and then instantiate; the pickup
 * scripts call them as they are taken. GameManager and ScoreManager must sit on the same
 * GameObject as this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace XXFrameWork
{
    public class CreateManager : MonoBehaviour
    {
        [SerializeField,Tooltip("角色复活秒数")] private float reviveTime;

        [SerializeField,Tooltip("射手")] private GameObject Gunner;
        [SerializeField, Tooltip("投手")] private GameObject Hurler;
        [SerializeField, Tooltip("医疗兵")] private GameObject Medic;

        [SerializeField, Tooltip("金币刷新秒数")] private float coinRefreshTime;
        [SerializeField, Tooltip("金币")] private GameObject coin;

        [SerializeField, Tooltip("药水刷新秒数")] private float potionRefreshTime;
        [SerializeField, Tooltip("药水")] private GameObject potion;

        public void Revive(string name, string tag, Vector3 position)
        {
            GameManager gameManager = GetComponent<GameManager>();
            GameObject revive = null;
            // The checks run in order, so a name containing both "Gunner" and "Medic" counts as a
            // Gunner. A name matching none of the three is neither removed nor respawned.
            if (name.Contains("Gunner"))
            {
                revive = Gunner;//先找到此对象
                gameManager.DestoryGunner(tag);//此时从逻辑层删除此对象
            }
            else if (name.Contains("Hurler"))
            {
                revive = Hurler;
                gameManager.DestoryHurler(tag);
            }
            else if (name.Contains("Medic"))
            {
                revive = Medic;
                gameManager.DestoryMedic(tag);
            }

            if (revive != null)
            {
                // The name is passed on so the coroutine can pick the matching GameManager update
                // after the delay. The soldier respawns at the position it was given.
                StartCoroutine(BeingRevive(name, tag, position, revive));
            }
        }
        
        /// <summary>
        /// The gameObject parameter is the prefab and hides the component's own gameObject property
        /// inside this method.
        /// </summary>
        private IEnumerator BeingRevive(string name, string tag, Vector3 position, GameObject gameObject)
        {
            //此处是复活后重新生成
            yield return new WaitForSeconds(reviveTime);
            Vector3 eulerAngle = new Vector3(0, 0, 0);
            // Team B soldiers face the opposite direction, rotated 180 degrees about y. Every
            // other tag keeps the zero rotation.
            if (tag.Equals("B"))//阵营B要绕着y轴转180度
            {
                eulerAngle.y = 180;
            }
            GameObject newGameObject = Instantiate(gameObject, position, Quaternion.Euler(eulerAngle));//创建一个人物
            newGameObject.tag = tag;//设置标签
            // For example, a prefab named "Gunner" with tag "B" gives "GunnerB". That name still
            // contains "Gunner", so a later Revive of it takes the same branch.
            newGameObject.name = gameObject.name + tag;//设置名字

            //RunTime里面的数据需要更新
            if (newGameObject.tag.Equals("A"))
            {
                GetComponent<ScoreManager>().playerARelive();
            }
            else if (newGameObject.tag.Equals("B"))
            {
                GetComponent<ScoreManager>().playerBRelive();
            }

            GameManager gameManager = GetComponent<GameManager>();
            if (name.Contains("Gunner"))
            {
                gameManager.UpdateGunner(newGameObject);
            }
            else if (name.Contains("Hurler"))
            {
                gameManager.UpdateHurler(newGameObject);
            }
            else if (name.Contains("Medic"))
            {
                gameManager.UpdateMedic(newGameObject);
            }
        }

        public void RefreshCoin()
        {

            //x取值为从[19,21]
            float x = Random.Range(19f, 21f);
            //z取值同上
            float z = Random.Range(19f, 21f);
            Vector3 coinPosition = new Vector3(x, 1.5f, z);
            StartCoroutine(BeingRefreshCoin(coinPosition));
        }

        private IEnumerator BeingRefreshCoin(Vector3 coinPosition)
        {
            yield return new WaitForSeconds(coinRefreshTime);
            Instantiate(coin, coinPosition, Quaternion.identity);
        }

        

        /// <summary>
        /// The position comes from the potion itself, so each potion reappears where the previous
        /// one first spawned.
        /// </summary>
        public void RefreshPotion(Vector3 potionPosition)
        {
            StartCoroutine(BeingRefreshPotion(potionPosition));
        }

        private IEnumerator BeingRefreshPotion(Vector3 potionPosition)
        {
            yield return new WaitForSeconds(potionRefreshTime);
            Instantiate(potion, potionPosition, Quaternion.identity);
        }
    }
}
