/*
 * Checks the coin and the potion: who may take them, what they give, and that each comes back at
 * its spot after a wait. A soldier is moved onto a pickup with Put, and the scene runs a few steps
 * so the trigger fires. The potion's boost comes from the random draws, so a fixed seed chooses
 * it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace XXFrameWork.Tests
{
    public class PickupTests : SceneTest
    {
        private static readonly string[] Boosts = { "恢复了血量", "攻击力提升", "射速提升", "防御力提升", "移速提升" };

        /// <summary>
        /// A thin sphere at height 1 over the point finds a potion's collider there.
        /// </summary>
        private static bool PotionAt(float x, float z) => Physics.OverlapSphere(new Vector3(x, 1, z), 0.1f).Any(c => c.GetComponent<PotionControl>() != null);

        [Fact]
        public void Coin_scores_for_the_team_that_touches_it_and_comes_back()
        {
            Run(0.02f);
            // The coin sits at 20,20, and touching it gives team A 5 points and removes it.
            Put("MedicA", 20, 20);
            Run(0.04f);
            Assert.Equal(5, Score.getScoreA());
            Assert.Equal("阵营[A]获取了金币\n", Text("Message"));
            Assert.Null(GameObject.Find("Coin(Clone)"));
            // The medic steps away so the coin that comes back is not taken again at once; 5 s
            // later it is back near 20,20 at height 1.5.
            Put("MedicA", 20, 14);
            Run(5);
            Vector3 coin = GameObject.Find("Coin(Clone)").transform.position;
            Assert.InRange(coin.x, 19, 21);
            Assert.InRange(coin.z, 19, 21);
            Assert.Equal(1.5f, coin.y);
            // Two soldiers touching it in one step: one score, one new coin.
            int scoreA = Score.getScoreA();
            Put("GunnerA", coin.x, coin.z);
            Put("MedicA", coin.x, coin.z);
            Run(0.04f);
            Assert.Equal(scoreA + 5, Score.getScoreA());
            // Both soldiers leave, and the radius 2 around 20,20 must then hold exactly one coin,
            // so the double touch started one respawn, not two.
            Put("GunnerA", 16, 14);
            Put("MedicA", 20, 14);
            Run(5);
            Assert.Single(Physics.OverlapSphere(new Vector3(20, 1.5f, 20), 2), c => c.GetComponent<CoinControl>() != null);
        }

        [Fact]
        public void Coin_touched_by_a_soldier_of_no_team_stays()
        {
            Run(0.02f);
            // Tag C is neither A nor B, so the coin ignores MedicA and team A keeps 0.
            GameObject.Find("MedicA").tag = "C";
            Put("MedicA", 20, 20);
            Run(0.1f);
            Assert.NotNull(GameObject.Find("Coin(Clone)"));
            Assert.Equal(0, Score.getScoreA());
        }

        // The seed makes the potion's draw (after the six spawn-point draws) give each boost in turn.
        [Theory]
        [InlineData(5, "恢复了血量")]
        [InlineData(1, "攻击力提升")]
        [InlineData(6, "射速提升")]
        [InlineData(4, "防御力提升")]
        [InlineData(0, "移速提升")]
        public void Potion_gives_one_of_five_boosts_and_comes_back(int seed, string boost)
        {
            Random.InitState(seed);
            Run(0.02f);
            GameObject medic = GameObject.Find("MedicA");
            // After the 20 defence this 50 costs 40, leaving 60 HP, so the healing boost can be
            // seen as 90.
            medic.GetComponent<SoldierBlood>().BloodReduceByBullet(50);
            Put("MedicA", 32, 8);
            Run(0.04f);
            Assert.Equal("[MedicA]拾取了药剂，" + boost + "\n", Text("Message"));
            // Each entry is true only if its boost took effect, in the order of Boosts, so the
            // assert below needs exactly the drawn boost and no other.
            bool[] effects =
            {
                HP("MedicA") == 90,
                (float)Field(medic.GetComponent<SoliderShoot>(), "attack") == 30,
                medic.GetComponent<Animator>().GetFloat(Animator.StringToHash("AnimatorSpeed")) == 2,
                Defence("MedicA") == 40,
                (float)Field(medic.GetComponent<SoldierMove>(), "SoldierSpeed") == 6,
            };
            Assert.Equal(Boosts.Select(b => b == boost), effects);
            Assert.False(PotionAt(32, 8));
            // The medic moves away so the potion is not retaken; after 10 s it is back at 32,8.
            Put("MedicA", 20, 14);
            Run(10);
            Assert.True(PotionAt(32, 8));
        }
    }
}
