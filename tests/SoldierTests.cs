/*
 * Checks a soldier's own actions. These are walking to a target with its animations, shooting
 * while held in place, bullet damage, death with scoring and revival, and the demo keys that drive
 * them. In this scene GunnerA starts at 16,14 and GunnerB at 24,26, as the asserts show.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace XXFrameWork.Tests
{
    public class SoldierTests : SceneTest
    {
        [Fact]
        public void Soldier_turns_walks_to_the_target_and_stops()
        {
            Run(0.02f);
            GameObject gunner = GameObject.Find("GunnerA");
            SoldierMove move = gunner.GetComponent<SoldierMove>();
            // From 16,14 toward 12,14 at speed 4, 0.5 s covers 2, so the gunner is near x = 14 and
            // faces −x.
            move.moveToTarget(12, 14);
            Run(0.5f);
            Assert.Equal("BattleRunForward", gunner.GetComponent<Animator>().state);
            Assert.InRange(gunner.transform.position.x, 13.9f, 14.1f);
            Assert.True(gunner.transform.forward.x < -0.9f);
            // Another second covers the last 2; the gunner stops within 0.3 and goes idle.
            Run(1);
            Assert.True(Vector3.Distance(gunner.transform.position, new Vector3(12, 0, 14)) < 0.3f);
            Assert.Equal("Idle01", gunner.GetComponent<Animator>().state);
            Vector3 stop = gunner.transform.position;
            // After SetMoveFalse, move orders are ignored.
            move.SetMoveFalse();
            move.moveToTarget(12, 8);
            Run(0.5f);
            Assert.Equal(stop, gunner.transform.position);
        }

        [Fact]
        public void Soldier_shoots_once_a_wait_and_is_held_meanwhile()
        {
            Run(0.02f);
            GameObject gunner = GameObject.Find("GunnerA");
            SoliderShoot shoot = gunner.GetComponent<SoliderShoot>();
            // The second call, inside the wait, fires nothing, so there is only one bullet.
            shoot.soliderShoot(24, 26);
            shoot.soliderShoot(24, 26);
            GameObject bullet = GameObject.Find("Bullet(Clone)");
            Assert.Equal("A", bullet.tag);
            Vector3 velocity = bullet.GetComponent<Rigidbody>().velocity;
            // From 16,14 toward 24,26 the direction is 8,0,12, at speed 20.
            Assert.Equal(20, velocity.magnitude, 3);
            Assert.Equal(new Vector3(8, 0, 12).normalized.x, velocity.normalized.x, 3);
            Assert.Single(Physics.OverlapSphere(bullet.transform.position, 0.5f), c => c.GetComponent<BulletControl>() != null);
            Assert.Equal("Attack01", gunner.GetComponent<Animator>().state);
            // This move order comes while the soldier is shooting and is held: 0.9 s later the
            // gunner is still at 16,14, and it is idle by 1.1 s.
            gunner.GetComponent<SoldierMove>().moveToTarget(16, 10);
            Run(0.9f);
            Assert.Equal(new Vector3(16, 0, 14), gunner.transform.position);
            Run(0.2f);
            Assert.Equal("Idle01", gunner.GetComponent<Animator>().state);
            // Fired while walking: it stops where it stands.
            gunner.GetComponent<SoldierMove>().moveToTarget(16, 10);
            Run(0.1f);
            Vector3 held = gunner.transform.position;
            shoot.soliderShoot(24, 26);
            Run(0.5f);
            Assert.Equal(held, gunner.transform.position);
        }

        [Fact]
        public void Bullet_hurts_an_enemy_less_the_defence_share_and_is_gone()
        {
            Run(0.02f);
            // 16 HP is lost after defence, and the bullet is removed on hitting.
            Get<SoliderShoot>("GunnerA").soliderShoot(24, 26);
            Run(1);
            Assert.Equal(84f, HP("GunnerB"));
            Assert.Null(GameObject.Find("Bullet(Clone)"));
        }

        [Fact]
        public void Dead_soldier_scores_for_the_foe_and_revives_at_a_spawn_point()
        {
            Run(0.1f);
            // GameManager's private table maps each name to its soldier: the entry turns null on
            // death and then points at the revived object.
            Dictionary<string, GameObject> entries = (Dictionary<string, GameObject>)Field(Get<GameManager>("View"), "soldiers");
            // 200 exceeds full HP, so GunnerB dies at once and team A scores 10.
            Get<SoldierBlood>("GunnerB").BloodReduceByBullet(200);
            Assert.Equal(10, Score.getScoreA());
            Run(0.02f);
            Assert.Null(GameObject.Find("GunnerB"));
            Assert.Null(entries["GunnerB"]);
            // 5 s later GunnerB is back at one of two spawn points, facing −z.
            Run(5);
            Assert.Equal(2, Score.getScoreB());
            GameObject revived = GameObject.Find("GunnerB");
            Assert.Equal("B", revived.tag);
            Assert.Contains(revived.transform.position, new[] { new Vector3(38.5f, 0, 38.5f), new Vector3(1.5f, 0, 38.5f) });
            Assert.True(revived.transform.forward.z < -0.99f);
            Assert.Same(revived, entries["GunnerB"]);
            // Five seconds later ScoreB has gone from 2 to 5.
            Run(5);
            Assert.Equal(5, Score.getScoreB());
        }

        [Fact]
        public void Demo_keys_shoot_hurt_throw_and_lay_mines()
        {
            Run(0.02f);
            // Each of A, S and D makes a team A shot hit one B soldier for 16.
            foreach (var (key, target) in new[] { (KeyCode.A, "GunnerB"), (KeyCode.S, "HurlerB"), (KeyCode.D, "MedicB") })
            {
                Engine.Press(key);
                Run(1.2f);
                Assert.Equal(84f, HP(target));
            }
            Engine.Press(KeyCode.F);
            Run(0.04f);
            Assert.True(GameObject.Find("GunnerA").transform.forward.x < -0.9f);
            // R takes GunnerB from 84 to 60.
            Engine.Press(KeyCode.R);
            Run(0.06f);
            Assert.Equal(60f, HP("GunnerB"));
            Engine.Press(KeyCode.J);
            // J starts two fires, one near each far corner.
            Run(2.5f);
            List<FireInfomation> fires = Get<GetView>("View").GetFireInfomation();
            Assert.Equal(2, fires.Count);
            Assert.Contains(fires, f => f.getPositionX() > 37 && f.getPositionZ() > 37);
            Assert.Contains(fires, f => f.getPositionX() < 4 && f.getPositionZ() < 4);
            // K lays one mine per team, A at 28,22 and B at 12,18.
            Engine.Press(KeyCode.K);
            Run(0.04f);
            Assert.Contains(Physics.OverlapSphere(new Vector3(28, 0, 22), 0.1f), c => c.GetComponent<MineControl>() != null && c.tag == "A");
            Assert.Contains(Physics.OverlapSphere(new Vector3(12, 0, 18), 0.1f), c => c.GetComponent<MineControl>() != null && c.tag == "B");
        }
    }
}
