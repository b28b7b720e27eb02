/*
 * Builds the whole match scene in code: floor and wall colliders, named UI texts, hidden
 * end-screen objects, prefabs kept out of the scene, the manager components, and six live soldiers
 * with pickups. Prefabs come first because skills, managers and soldier prefabs receive them as
 * field values, and Place and Instantiate then copy them into the scene. Set writes each field by
 * name through reflection. Later code depends on the names given here: GameManager finds soldiers
 * and skill texts by these exact names.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using XXFrameWork;

namespace Example
{
    /// <summary>
    /// Builds the arena scene in code, as the editor's scene and inspector would.
    /// </summary>
    public static class Arena
    {
        public static void Build()
        {
            //场地 地面顶面为y=0 四面墙 一段内墙
            Box(new GameObject("Ground"), new Vector3(20, -0.5f, 20), new Vector3(40, 1, 40));
            // The ground is 1 high and centred at y = -0.5, so its top is y = 0, and it spans 0 to
            // 40 on x and z. Each outer wall is 1 thick and sits just outside that square; the
            // west wall, for example, spans x -1 to 0. The walls are 42 long so that the corners
            // close.
            Wall("WallWest", new Vector3(-0.5f, 1, 20), new Vector3(1, 4, 42));
            Wall("WallEast", new Vector3(40.5f, 1, 20), new Vector3(1, 4, 42));
            Wall("WallSouth", new Vector3(20, 1, -0.5f), new Vector3(42, 4, 1));
            Wall("WallNorth", new Vector3(20, 1, 40.5f), new Vector3(42, 4, 1));
            Wall("InnerWall", new Vector3(8, 1, 24), new Vector3(4, 4, 1));

            //界面
            foreach (string name in new string[] { "ScoreA", "ScoreB", "Message", "CountDown" })
            {
                new GameObject(name).AddComponent<TextMeshProUGUI>();
            }
            foreach (string role in new string[] { "Gunner", "Hurler", "Medic" })
            {
                foreach (string skill in new string[] { "ASkill_1", "BSkill_1", "ASkill_2", "BSkill_2" })
                {
                    // Each name joins a role and a slot, so "Gunner" + "ASkill_1" gives
                    // "GunnerASkill_1", which is the text GameManager's countdown looks up; the
                    // loops make 12 of these.
                    new GameObject(role + skill).AddComponent<TextMeshProUGUI>();
                }
            }
            // GameObject.Find skips inactive objects, so these hidden ones reach ScoreManager only
            // through Set below and cannot be found by name.
            GameObject endCanvas = Hidden(new GameObject("EndCanvas"));
            GameObject victoryImg = Hidden(new GameObject("VictoryImg"));
            GameObject victoryCamp = new GameObject("VictoryCamp");
            victoryCamp.AddComponent<TextMeshProUGUI>();
            Hidden(victoryCamp);
            GameObject scoreDrawImg = Hidden(new GameObject("ScoreDrawImg"));

            //预制体 特效为空白占位
            GameObject bullet = Body(Trigger(Engine.Prefab("Bullet"), new Vector3(0.2f, 0.2f, 0.2f)), false);
            Set(bullet.AddComponent<BulletControl>(), ("attack", 20f));
            GameObject fire = Trigger(Engine.Prefab("Fire"), new Vector3(3, 0.2f, 3));
            Set(fire.AddComponent<FireControl>(), ("lastTime", 5f), ("defenseCapabilityReduce", 10f), ("fireTimePerHurt", 1f), ("fireHurt", 10f));
            GameObject fireBomb = Trigger(Engine.Prefab("FireBomb"), new Vector3(0.4f, 0.4f, 0.4f));
            // FireBomb is the only prefab here whose Rigidbody uses gravity. Body returns the
            // object, so GetComponent fetches that Rigidbody to hand to the component, along with
            // the Fire prefab.
            Set(fireBomb.AddComponent<FireBombControl>(), ("targetHeight", 5f), ("fireEffects", fire), ("rb", Body(fireBomb, true).GetComponent<Rigidbody>()));
            GameObject mineEffect = Engine.Prefab("MineEffect");
            mineEffect.AddComponent<MineEffectControl>();
            GameObject mine = Trigger(Engine.Prefab("Mine"), new Vector3(1, 0.2f, 1));
            Set(mine.AddComponent<MineControl>(), ("mineEffect", mineEffect), ("mineAttack", 50f), ("mineDistance", 5f), ("mineDecay", 0.5f), ("mineDecayTime", 3f));
            GameObject healEffect = Engine.Prefab("HealEffect");
            healEffect.AddComponent<MedicEffect>();
            GameObject shieldEffect = Engine.Prefab("ShieldEffect");
            shieldEffect.AddComponent<MedicEffect>();
            GameObject coin = Trigger(Engine.Prefab("Coin"), new Vector3(1, 1, 1));
            coin.AddComponent<CoinControl>();
            GameObject potion = Trigger(Engine.Prefab("Potion"), new Vector3(1, 1, 1));
            Set(potion.AddComponent<PotionControl>(), ("healingPower", 30f), ("attackPower", 10f), ("attackSpeedPower", 2f), ("defensePower", 20f), ("moveSpeedPower", 1.5f), ("powerTime", 10f));

            GameObject gunner = Soldier("Gunner", bullet);
            Set(gunner.AddComponent<GunnerSkill>(), ("Skill_1_CD", 10f), ("Skill_1_Duration", 5f), ("Skill_2_CD", 10f), ("Skill_2_Duration", 5f), ("speedRadio", 2f), ("shootRadio", 2f));
            GameObject hurler = Soldier("Hurler", bullet);
            Set(hurler.AddComponent<HurlerSkill>(), ("fireBomb", fireBomb), ("mine", mine), ("skill_CD_1", 10f), ("skill_CD_2", 10f));
            GameObject medic = Soldier("Medic", bullet);
            Set(medic.AddComponent<MedicSkill>(), ("therapeuticEffects", healEffect), ("healingPower", 30f), ("skill_1_Radius", 5f), ("increseDefense", 20f),
                ("increaseDefenseTime", 5f), ("Skill_1_CD", 10f), ("ShieldEffects", shieldEffect), ("increaseShield", 50f), ("Skill_2_CD", 10f));

            //管理器
            GameObject view = new GameObject("View");
            // CreateManager gets the prefabs, not the live copies placed below.
            Set(view.AddComponent<CreateManager>(), ("reviveTime", 5f), ("Gunner", gunner), ("Hurler", hurler), ("Medic", medic),
                ("coinRefreshTime", 5f), ("coin", coin), ("potionRefreshTime", 10f), ("potion", potion));
            // The values 1, 10, 5 and 60 are passed as int, not float, so the fields they go into
            // must accept an int, or SetValue throws.
            Set(view.AddComponent<ScoreManager>(), ("scorePerSecond", 5f), ("PerPeopleScore", 1), ("KillPeopleScore", 10), ("coinScore", 5), ("TimeRemaining", 60),
                ("EndCanvas", endCanvas), ("VictoryImg", victoryImg), ("VictoryCamp", victoryCamp), ("ScoreDrawImg", scoreDrawImg));
            // GameManager's Start runs at the next frame, after Place has named the soldiers, so
            // its Find calls for "GunnerA" and the others see them.
            view.AddComponent<GameManager>();
            Set(view.AddComponent<GetView>(), ("fieldOfView", 15f));
            new GameObject("GameCanvas").AddComponent<GameUIManager>();

            //双方士兵 B队绕y轴转180度
            Place(gunner, "GunnerA", "A", 16, 14);
            Place(medic, "MedicA", "A", 20, 14);
            Place(hurler, "HurlerA", "A", 28, 22);
            Place(gunner, "GunnerB", "B", 24, 26);
            Place(medic, "MedicB", "B", 20, 26);
            Place(hurler, "HurlerB", "B", 12, 18);

            Object.Instantiate(coin, new Vector3(20, 1.5f, 20), Quaternion.identity);
            Object.Instantiate(potion, new Vector3(8, 1, 32), Quaternion.identity);
            Object.Instantiate(potion, new Vector3(32, 1, 8), Quaternion.identity);

            //B队程序 与触发区日志
            new GameObject("TeamB").AddComponent<Test>();
            GameObject zone = Trigger(new GameObject("TriggerZone"), new Vector3(2, 2, 2));
            // Trigger leaves the zone at the origin, so it is moved here afterwards.
            zone.transform.position = new Vector3(32, 1, 16);
            zone.AddComponent<TestTrigger>();
        }

        private static GameObject Soldier(string name, GameObject bullet)
        {
            GameObject soldier = Body(Engine.Prefab(name), false);
            // Box puts the prefab at the origin. A center of (0,1,0) makes the 2-high box span y 0
            // to 2, so a soldier placed at y = 0 stands on the ground's top face.
            Box(soldier, Vector3.zero, new Vector3(1, 2, 1)).center = new Vector3(0, 1, 0);
            soldier.AddComponent<Animator>();
            soldier.AddComponent<AnimatorControl>();
            Set(soldier.AddComponent<SoldierMove>(), ("SoldierSpeed", 4f));
            Set(soldier.AddComponent<SoliderShoot>(), ("bulletPreb", bullet), ("attack", 20f), ("shutTime", 1f), ("shutRadio", 1f), ("speed", 20f));
            Set(soldier.AddComponent<SoldierBlood>(), ("MaxHP", 100f), ("HP", 100f), ("MaxDefenseCapability", 100f), ("defenseCapability", 20f));
            return soldier;
        }

        private static void Place(GameObject prefab, string name, string tag, float x, float z)
        {
            // B soldiers turn 180° about y. Euler(0,180,0) gives the quaternion (0,1,0,0), whose
            // forward is (0,0,-1), so team A faces +z and team B faces -z.
            GameObject soldier = Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.Euler(new Vector3(0, tag == "B" ? 180 : 0, 0)));
            // Instantiate names the copy "Gunner(Clone)", so the name is reset to the one
            // GameManager looks up.
            soldier.name = name;
            // GameManager adds this tag to a role name to build its keys, so tag "B" on a medic
            // gives "MedicB".
            soldier.tag = tag;
        }

        private static Collider Box(GameObject gameObject, Vector3 position, Vector3 size)
        {
            Collider collider = gameObject.AddComponent<Collider>();
            gameObject.transform.position = position;
            collider.size = size;
            return collider;
        }

        private static void Wall(string name, Vector3 position, Vector3 size)
        {
            Box(new GameObject(name), position, size).gameObject.layer = LayerMask.NameToLayer("Wall");
        }

        private static GameObject Trigger(GameObject gameObject, Vector3 size)
        {
            Box(gameObject, Vector3.zero, size).isTrigger = true;
            return gameObject;
        }

        private static GameObject Body(GameObject gameObject, bool useGravity)
        {
            gameObject.AddComponent<Rigidbody>().useGravity = useGravity;
            return gameObject;
        }

        private static GameObject Hidden(GameObject gameObject)
        {
            gameObject.SetActive(false);
            return gameObject;
        }

        //检查器 按字段名赋值
        private static void Set(Component component, params (string field, object value)[] values)
        {
            foreach ((string field, object value) in values)
            {
                // GetField finds fields of the type itself and public or protected inherited ones,
                // but not private fields of a base class. A name it cannot find gives null and the
                // call throws, and so does a value the field's type cannot hold.
                component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
            }
        }
    }
}
