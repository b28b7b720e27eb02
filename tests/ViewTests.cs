/*
 * Checks what each team's view lists: all its own soldiers, plus enemies only while in sight, with
 * each name once.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace XXFrameWork.Tests
{
    public class ViewTests : SceneTest
    {
        /// <summary>
        /// Names are sorted, so the order of the list does not matter.
        /// </summary>
        private static string[] Names(List<SoldierInfomation> view) => view.Select(s => s.getType()).OrderBy(n => n).ToArray();

        [Fact]
        public void Team_sees_its_own_and_the_enemies_in_sight_once_each()
        {
            Run(0.02f);
            GetView getView = Get<GetView>("View");
            List<SoldierInfomation> view = getView.GetSolidersAView();
            Assert.Equal(new[] { "GunnerA", "GunnerB", "HurlerA", "HurlerB", "MedicA", "MedicB" }, Names(view));
            SoldierInfomation gunnerB = view.Single(s => s.getType() == "GunnerB");
            Assert.Equal(("B", 100f, 24f, 26f), (gunnerB.getCamp(), gunnerB.getHP(), gunnerB.getPositionX(), gunnerB.getPositionZ()));
            // Put changes positions at once, with no Run. Afterwards MedicB in a corner and
            // GunnerB at 8,26 are out of team A's sight, and HurlerA is out of team B's.
            Put("MedicB", 38, 38);
            Put("GunnerB", 8, 26);
            Assert.Equal(new[] { "GunnerA", "HurlerA", "HurlerB", "MedicA" }, Names(getView.GetSolidersAView()));
            Assert.Equal(new[] { "GunnerA", "GunnerB", "HurlerB", "MedicA", "MedicB" }, Names(getView.GetSolidersBView()));
        }
    }
}
