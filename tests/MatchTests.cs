/*
 * Runs whole matches of the arena scene on the clock and checks the rules that span a match. These
 * are the countdown, the score for living soldiers, the end screen with a winner or a draw, the
 * two-line message box, the team B program running as a separate process, and the trigger
 * warnings. Each test gets a scene newly built by SceneTest, since xUnit makes a new class
 * instance per test.
 */
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace XXFrameWork.Tests
{
    public class MatchTests : SceneTest
    {
        [Fact]
        public void Clock_counts_down_and_living_soldiers_score()
        {
            // The asserts fit a 60 s clock that ticks once a second: 5.6 s holds five whole ticks,
            // so both the screen and the manager read 55.
            Run(5.6f);
            Assert.Equal("55", Text("CountDown"));
            Assert.Equal(55, Score.getTimeCount());
            Assert.Equal(3, Score.getScoreA());
            Assert.Equal(3, Score.getScoreB());
            Assert.Equal("ScoreA:3", Text("ScoreA"));
            Assert.Equal("ScoreB:3", Text("ScoreB"));
        }

        [Fact]
        public void Match_end_shows_the_winner_and_stops_time()
        {
            Run(0.1f);
            // 200 is more than full health, so GunnerB dies at once and team A gets the kill
            // points that decide the winner at 60 s.
            Get<SoldierBlood>("GunnerB").BloodReduceByBullet(200);
            Run(60);
            Assert.NotNull(GameObject.Find("EndCanvas"));
            Assert.NotNull(GameObject.Find("VictoryImg"));
            Assert.Equal("胜者：PlayerA", Text("VictoryCamp"));
            Assert.Equal("ScoreA:" + Score.getScoreA(), Text("ScoreA"));
            Assert.Equal("ScoreB:" + Score.getScoreB(), Text("ScoreB"));
            Assert.Null(GameObject.Find("ScoreDrawImg"));
            // A time scale of 0 is how the end of the match freezes the scene.
            Assert.Equal(0, Time.timeScale);
        }

        [Fact]
        public void Tie_shows_only_the_draw_image()
        {
            // With no kill, both teams score alike, so the match ends level.
            Run(60.1f);
            Assert.NotNull(GameObject.Find("ScoreDrawImg"));
            Assert.Null(GameObject.Find("VictoryImg"));
            Assert.Null(GameObject.Find("VictoryCamp"));
            Assert.Equal(0, Time.timeScale);
        }

        [Fact]
        public void Message_keeps_two_lines_and_the_third_starts_over()
        {
            Run(0.02f);
            GameUIManager ui = Get<GameUIManager>("GameCanvas");
            ui.UpdateString("one");
            ui.UpdateString("two");
            Assert.Equal("one\ntwo\n", Text("Message"));
            // The third line does not scroll the box but clears it, leaving only this one.
            ui.UpdateString("three");
            Assert.Equal("three\n", Text("Message"));
        }

        [Fact]
        public void Team_B_program_runs_and_stops_with_the_scene()
        {
            Run(0.02f);
            // The private ProcessB field gives the id of the started program, so its end can be
            // checked in the system's process list.
            int id = ((Process)Field(Get<Test>("TeamB"), "ProcessB")).Id;
            // The test waits up to 100 × 50 ms = 5 s for the program's ready line to show up in
            // the captured console.
            for (int i = 0; i < 100 && !log.ToString().Contains("Test :playerB ready"); i++)
            {
                Thread.Sleep(50);
            }
            Assert.Contains("Test :playerB ready", log.ToString());
            Engine.End();
            bool running = true;
            // After the scene ends, the test polls up to 100 × 20 ms = 2 s for that process to
            // exit.
            for (int i = 0; i < 100 && running; i++)
            {
                Thread.Sleep(20);
                running = Process.GetProcesses().Any(p => p.Id == id && !p.HasExited);
            }
            Assert.False(running);
        }

        [Fact]
        public void Trigger_logs_each_collider_inside_every_physics_step()
        {
            Run(0.02f);
            Put("GunnerA", 32, 16);
            Run(0.2f);
            // Ten steps: the entering one, then one warning a step.
            Assert.Equal(9, log.ToString().Split('\n').Count(line => line == "Warning: GunnerA"));
        }
    }
}
