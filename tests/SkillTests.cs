/*
 * Checks each class's two skills through what they change. The gunner's skills change speed,
 * animation and fire rate; the hurler has fire bombs and mines; the medic heals, raises defence
 * and gives shields. Each skill's text shows the cooldown count. Private values are read with
 * Field, and Run moves time on to see effects wear off and cooldowns end.
 */
using UnityEngine;
using Xunit;

namespace XXFrameWork.Tests
{
    public class SkillTests : SceneTest
    {
        private static float Speed(string name) => (float)Field(Get<SoldierMove>(name), "SoldierSpeed");

        [Fact]
        public void Gunner_skills_speed_up_move_and_fire_then_cool_down()
        {
            Run(0.02f);
            GunnerSkill skill = Get<GunnerSkill>("GunnerA");
            Animator animator = Get<Animator>("GunnerA");
            // Both skills together raise the speed from 4 to 8, the animation speed from 1 to 2
            // and the shot rate field to 2, and each starts a 10 s cooldown.
            skill.UseSkill_1();
            skill.UseSkill_2();
            Assert.Equal(8f, Speed("GunnerA"));
            Assert.Equal(2f, animator.GetFloat(Animator.StringToHash("AnimatorSpeed")));
            Assert.Equal(2f, (float)Field(Get<SoliderShoot>("GunnerA"), "shutRadio"));
            Assert.Equal("10", Text("GunnerASkill_1"));
            Assert.Equal("10", Text("GunnerASkill_2"));
            // 3 s in, the text shows 7 left, and a use inside the cooldown changes nothing.
            Run(3);
            skill.UseSkill_1();
            Assert.Equal(8f, Speed("GunnerA"));
            Assert.Equal("7", Text("GunnerASkill_1"));
            // At about 5.1 s the effect is over, with speed back to 4 and animation speed back to
            // 1, while the cooldown still runs.
            Run(2.1f);
            Assert.Equal(4f, Speed("GunnerA"));
            Assert.Equal(1f, animator.GetFloat(Animator.StringToHash("AnimatorSpeed")));
            // At about 10.1 s the count reaches 0 and the skill works again.
            Run(5);
            Assert.Equal("0", Text("GunnerASkill_1"));
            skill.UseSkill_1();
            Assert.Equal(8f, Speed("GunnerA"));
        }

        [Fact]
        public void Fire_bomb_burns_soldiers_inside_until_it_is_gone()
        {
            Run(0.02f);
            // GunnerB stands on the bomb's target at 36,30.
            Put("GunnerB", 36, 30);
            Get<HurlerSkill>("HurlerA").UseSkill_1(36, 30);
            Assert.Equal("10", Text("HurlerASkill_1"));
            // After 2 s one fire is listed near 36,30, and GunnerB's defence has dropped from 20
            // to 10 while inside it.
            Run(2);
            FireInfomation fire = Assert.Single(Get<GetView>("View").GetFireInfomation());
            Assert.InRange(fire.getPositionX(), 35.5f, 36.5f);
            Assert.InRange(fire.getPositionZ(), 29.5f, 30.5f);
            Assert.Equal(10f, Defence("GunnerB"));
            // By 4 s the burning has cost GunnerB 20 HP.
            Run(2);
            Assert.Equal(80f, HP("GunnerB"));
            // Stepping out restores defence to 20 and stops the burning: HP stays at 80, and by
            // about 7 s the fire is gone.
            Put("GunnerB", 24, 26);
            Run(0.04f);
            Assert.Equal(20f, Defence("GunnerB"));
            Run(3);
            Assert.Equal(80f, HP("GunnerB"));
            Assert.Equal(20f, Defence("GunnerB"));
            Assert.Empty(Get<GetView>("View").GetFireInfomation());
        }

        [Fact]
        public void Mine_blows_up_under_the_first_enemy_and_hurts_by_distance()
        {
            Run(0.02f);
            // The mine is laid where HurlerA stands, at 28,22.
            Get<HurlerSkill>("HurlerA").UseSkill_2();
            Assert.Equal("10", Text("HurlerASkill_2"));
            Put("MedicB", 31, 22);
            // GunnerB, 0.5 from the mine, sets it off and takes 45, while MedicB, 3 away, takes
            // 20; GunnerB is also slowed from 4 to 2.
            Put("GunnerB", 28.5f, 22);
            Run(0.04f);
            Assert.Equal(55f, HP("GunnerB"));
            Assert.Equal(80f, HP("MedicB"));
            Assert.Equal(2f, Speed("GunnerB"));
            Assert.NotNull(GameObject.Find("MineEffect(Clone)"));
            // The blast removes the mine itself.
            Assert.DoesNotContain(Physics.OverlapSphere(new Vector3(28, 0, 22), 0.1f), c => c.GetComponent<MineControl>() != null);
            Run(0.5f);
            Assert.Null(GameObject.Find("MineEffect(Clone)"));
            // The slow wears off within about 3.5 s.
            Run(3);
            Assert.Equal(4f, Speed("GunnerB"));
        }

        [Fact]
        public void Medic_heals_and_guards_allies_around_a_point_and_shields_one()
        {
            Run(0.02f);
            // After the 20% defence these cost 16, 40 and 16, leaving HP at 84, 60 and 84.
            Get<SoldierBlood>("GunnerA").BloodReduceByBullet(20);
            Get<SoldierBlood>("MedicA").BloodReduceByBullet(50);
            Get<SoldierBlood>("HurlerB").BloodReduceByBullet(20);
            MedicSkill medic = Get<MedicSkill>("MedicA");
            // The heal around 16,14 raises GunnerA to 100, capped, and MedicA from 60 to 90,
            // leaves the enemy HurlerB at 84, and doubles GunnerA's defence to 40.
            medic.UseSkill_1(16, 14);
            Assert.Equal(100f, HP("GunnerA"));
            Assert.Equal(90f, HP("MedicA"));
            Assert.Equal(84f, HP("HurlerB"));
            Assert.Equal(40f, Defence("GunnerA"));
            Assert.Equal("10", Text("MedicASkill_1"));
            Assert.NotNull(GameObject.Find("HealEffect(Clone)"));
            Run(1.1f);
            Assert.Null(GameObject.Find("HealEffect(Clone)"));
            // About 5.1 s after use, the defence boost has ended.
            Run(4);
            Assert.Equal(20f, Defence("GunnerA"));
            medic.UseSkill_2("GunnerA");
            Assert.Equal(50f, (float)Field(Get<SoldierBlood>("GunnerA"), "shield"));
            Assert.NotNull(GameObject.Find("ShieldEffect(Clone)"));
            Assert.Equal("10", Text("MedicASkill_2"));
        }

        [Fact]
        public void Medic_shield_is_refused_for_a_foe_or_a_missing_name()
        {
            Run(0.02f);
            MedicSkill medic = Get<MedicSkill>("MedicA");
            // A foe and an unknown name are both refused and start no cooldown, while the medic
            // may shield itself.
            medic.UseSkill_2("GunnerB");
            medic.UseSkill_2("Nobody");
            Assert.Equal(0f, (float)Field(Get<SoldierBlood>("GunnerB"), "shield"));
            Assert.Null(Text("MedicASkill_2"));
            medic.UseSkill_2("MedicA");
            Assert.Equal(50f, (float)Field(Get<SoldierBlood>("MedicA"), "shield"));
        }
    }
}
