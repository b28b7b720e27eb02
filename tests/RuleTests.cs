/*
 * Checks the rules that limit actions: range limits on shots and first skills, cooldowns, and the
 * order in which shield and defence soften damage. It also checks that own-team bullets and mines
 * spare allies and that walls stop bullets and blasts. A skill's text stays null until its first
 * use and then shows its 10 s cooldown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace XXFrameWork.Tests
{
    public class RuleTests : SceneTest
    {
        private static bool MineAt(float x, float z) => Physics.OverlapSphere(new Vector3(x, 0, z), 0.1f).Any(c => c.GetComponent<MineControl>() != null);

        [Fact]
        public void Out_of_range_uses_do_nothing_and_spend_no_cooldown()
        {
            Run(0.02f);
            // From GunnerA at 16,14, the point 16,35 lies 21 away but 24,26 only about 14.4, so
            // the first shot is refused and the second fires; the other targets are likewise out
            // of, then within, range.
            Get<SoliderShoot>("GunnerA").soliderShoot(16, 35);
            Get<HurlerSkill>("HurlerA").UseSkill_1(3, 3);
            Get<MedicSkill>("MedicA").UseSkill_1(20, 35);
            Assert.Null(GameObject.Find("Bullet(Clone)"));
            Assert.Null(Text("HurlerASkill_1"));
            Assert.Null(Text("MedicASkill_1"));
            Get<SoliderShoot>("GunnerA").soliderShoot(24, 26);
            Get<HurlerSkill>("HurlerA").UseSkill_1(36, 30);
            Get<MedicSkill>("MedicA").UseSkill_1(16, 14);
            Assert.NotNull(GameObject.Find("Bullet(Clone)"));
            Assert.Equal("10", Text("HurlerASkill_1"));
            Assert.Equal("10", Text("MedicASkill_1"));
        }

        [Fact]
        public void A_second_use_in_the_cooldown_does_nothing()
        {
            Run(0.02f);
            HurlerSkill hurler = Get<HurlerSkill>("HurlerA");
            hurler.UseSkill_2();
            Put("HurlerA", 24, 22);
            Run(0.02f);
            // This call falls inside the 10 s cooldown started by the first use, so no mine
            // appears where the hurler now stands.
            hurler.UseSkill_2();
            Run(0.02f);
            Assert.False(MineAt(24, 22));
            // Once the 10 s have passed, the same call lays a mine at 24,22.
            Run(10);
            hurler.UseSkill_2();
            Run(0.02f);
            Assert.True(MineAt(24, 22));
        }

        [Fact]
        public void Shield_goes_first_defence_counts_for_bullets_only_and_fire_skips_both()
        {
            Run(0.02f);
            SoldierBlood gunner = Get<SoldierBlood>("GunnerB");
            gunner.ShieldIncrease(10);
            // The shield takes 10 first, and the 20% defence cuts the remaining 20 to 16, so HP
            // goes from 100 to 84.
            gunner.BloodReduceByBullet(30);
            Assert.Equal(84f, gunner.GetHP());
            gunner.ShieldIncrease(50);
            // A mine skips defence but not the shield: 50 of shield covers 30, leaving HP at 84
            // and 20 of shield; the next 30 uses up those 20 and takes 10 of HP, for 74.
            gunner.HurtByMine(30);
            Assert.Equal(84f, gunner.GetHP());
            gunner.HurtByMine(30);
            Assert.Equal(74f, gunner.GetHP());
            gunner.ShieldIncrease(50);
            // Fire skips both: it takes 10 straight off HP, for 64, and leaves the new 50 of
            // shield untouched.
            gunner.HurtByFire(10);
            Assert.Equal(64f, gunner.GetHP());
            Assert.Equal(50f, (float)Field(gunner, "shield"));
            // Defence above the maximum: no damage, and no heal.
            gunner.IncreaseDefence(100, 1);
            gunner.BloodReduceByBullet(80);
            Assert.Equal(64f, gunner.GetHP());
        }

        [Fact]
        public void Friendly_bullets_and_mines_do_no_harm()
        {
            Run(0.02f);
            // A team A bullet and a team A mine are set off near team A soldiers; MedicA keeps 100
            // HP and stands on the mine without setting it off.
            Get<SoliderShoot>("GunnerA").soliderShoot(20, 14);
            Get<HurlerSkill>("HurlerA").UseSkill_2();
            Put("MedicA", 28, 22);
            Run(1.5f);
            Assert.Equal(100f, HP("MedicA"));
            Assert.True(MineAt(28, 22));
        }

        [Fact]
        public void Walls_stop_bullets_and_mine_damage()
        {
            Run(0.02f);
            // A wall between 8,20 and 8,27 takes the bullet, which is gone within 0.6 s while
            // GunnerB keeps 100.
            Put("GunnerA", 8, 20);
            Put("GunnerB", 8, 27);
            Get<SoliderShoot>("GunnerA").soliderShoot(8, 27);
            Run(0.6f);
            Assert.Null(GameObject.Find("Bullet(Clone)"));
            Assert.Equal(100f, HP("GunnerB"));
            // The mine at 8,22 blows under HurlerB, 0.5 away, costing it 45; MedicB, behind the
            // wall at 25.5, takes nothing.
            Put("HurlerA", 8, 22);
            Get<HurlerSkill>("HurlerA").UseSkill_2();
            Put("MedicB", 8, 25.5f);
            Put("HurlerB", 8.5f, 22);
            Run(0.04f);
            Assert.Equal(55f, HP("HurlerB"));
            Assert.Equal(100f, HP("MedicB"));
        }
    }
}
