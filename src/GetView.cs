/*
 * Answers queries about what each team can see and where fires are burning. Each team view method
 * finds that team's three named units, gathers every enemy-tagged soldier within fieldOfView of
 * any of them with no wall in between, and returns a snapshot of the team's own units plus those
 * enemies. Fire objects are added by FireBombControl and removed by FireControl, and
 * GetFireInfomation turns the current list into x/z positions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace XXFrameWork {
    public class GetView: MonoBehaviour {
        [SerializeField]
        [Tooltip("视野范围")]
        private float fieldOfView;  //视野范围

        private List<GameObject> fireObject = new List<GameObject>();    //管理场内火焰对象
        /// <summary>
        /// Units are found by these exact object names, so a unit under any other name never
        /// appears in a view.
        /// </summary>
        private string[] soldierA = { "GunnerA", "HurlerA", "MedicA" };
        private string[] soldierB = { "GunnerB", "HurlerB", "MedicB" };

        //A队伍视野对象
        public List<SoldierInfomation> GetSolidersAView() {
            List<SoldierInfomation> solidersInfo = new List<SoldierInfomation>();   //视野内的士兵列表
            // A set is used so an enemy seen by several units, or an enemy with several colliders,
            // is listed only once.
            HashSet<string> solidersName = new HashSet<string>();    //存放各个士兵视野内的敌方单位gameObject名字

            //获取各个单位视野内的敌方单位
            foreach(string name in soldierA) {
                GameObject selfObject = GameObject.Find(name);
                if(selfObject != null) {
                    // The unit itself is always added, so the result holds the team's units found
                    // in the scene plus the enemies they see.
                    solidersName.Add(name);
                    // OverlapSphere returns colliders rather than objects, so one soldier can
                    // yield its name more than once here.
                    Collider[] targets = Physics.OverlapSphere(selfObject.transform.position, fieldOfView);
                    foreach(var collider in targets) {
                        if(collider.tag.Equals("B") &&
                            collider.GetComponent<SoldierBlood>() != null &&
                            !isThroughWall(selfObject, collider.gameObject)) {
                            solidersName.Add(collider.gameObject.name);
                        }
                    }
                }
            }

            //储存视野对象数据到solidersInfo中
            foreach(string gameObjectName in solidersName) {
                GameObject targetSoldier = GameObject.Find(gameObjectName);
                if(targetSoldier != null && targetSoldier.GetComponent<SoldierBlood>() != null) {
                    solidersInfo.Add(new SoldierInfomation(
                        targetSoldier.tag,
                        targetSoldier.name,
                        targetSoldier.GetComponent<SoldierBlood>().GetHP(),
                        targetSoldier.transform.position.x,
                        targetSoldier.transform.position.z
                        ));
                }
            }

            return solidersInfo;

        }

        //B队伍视野对象
        public List<SoldierInfomation> GetSolidersBView() {
            // Mirror of GetSolidersAView with the roles of tags A and B swapped.
            List<SoldierInfomation> solidersInfo = new List<SoldierInfomation>();   //视野内的士兵列表
            HashSet<string> solidersName = new HashSet<string>();    //存放各个士兵视野内的敌方单位gameObject名字

            //获取各个单位视野内的敌方单位
            foreach(string name in soldierB) {
                GameObject selfObject = GameObject.Find(name);
                if(selfObject != null) {
                    solidersName.Add(name);
                    Collider[] targets = Physics.OverlapSphere(selfObject.transform.position, fieldOfView);
                    foreach(var collider in targets) {
                        if(collider.tag.Equals("A") &&
                            collider.GetComponent<SoldierBlood>() != null &&
                            !isThroughWall(selfObject, collider.gameObject)) {
                            solidersName.Add(collider.gameObject.name);
                        }
                    }
                }
            }

            //储存视野对象数据到solidersInfo中
            foreach(string gameObjectName in solidersName) {
                GameObject targetSoldier = GameObject.Find(gameObjectName);
                if(targetSoldier != null && targetSoldier.GetComponent<SoldierBlood>() != null) {
                    solidersInfo.Add(new SoldierInfomation(
                        targetSoldier.tag,
                        targetSoldier.name,
                        targetSoldier.GetComponent<SoldierBlood>().GetHP(),
                        targetSoldier.transform.position.x,
                        targetSoldier.transform.position.z
                        ));
                }
            }

            return solidersInfo;
        }


        //由于设计问题导致视野会视野到墙后的角色 因此在这里通过射线检测障碍物减少视野
        private bool isThroughWall(GameObject objA, GameObject objB) {
            // Casts a ray at height 1 from above A toward B along the flat x/z direction, only
            // against the Wall layer and only as far as B's horizontal distance. Example: A at
            // (0,0,0) and B at (6,0,8) give a ray of length 10; a wall crossed within those 10
            // units returns true and B is left out of the view.
            Vector3 ray = objB.transform.position - objA.transform.position;
            ray.y = 0;
            Vector3 fromA = objA.transform.position;
            fromA.y = 1f;
            LayerMask wall = LayerMask.GetMask("Wall");

            return Physics.Raycast(fromA, ray, ray.magnitude, wall);
        }

        //获取场内的火焰信息
        public List<FireInfomation> GetFireInfomation() {
            // Builds a fresh list on each call, so callers get a snapshot of x/z positions, not
            // the fire objects themselves.
            List<FireInfomation> fireInfomations = new List<FireInfomation>();
            foreach(GameObject fire in fireObject) {
                fireInfomations.Add(new FireInfomation(fire.transform.position.x, fire.transform.position.z));
            }

            return fireInfomations;
        }

        //外部API向场内添加火焰
        public void AddFireInfomation(GameObject fire) {
            fireObject.Add(fire);
        }

        //外部API从场内删除火焰
        public void RemoveFireInfomation(GameObject fire) {
            fireObject.Remove(fire);
        }
    }
}
