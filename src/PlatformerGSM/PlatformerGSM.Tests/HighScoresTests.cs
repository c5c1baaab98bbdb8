/*
 * Checks how a finished run enters the static HighScores table and the save file. The table
 * outlives each test, so every test first resets it with SetTable. A run then ends either by
 * really dying in a level or by a direct call to OnPlayerKilled. The asserts read the table, the
 * level's score and the text file in the fixture's save folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PlatformerGSM;
using Xunit;

namespace PlatformerGSM.Tests
{
    [Collection("Game")]
    public class HighScoresTests
    {
        private GameFixture fixture;

        public HighScoresTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Fills all 20 slots from the given arrays and pads the rest with "---", 0 and "Insane".
        /// For example, five "Easy" difficulties leave slots 0 to 4 as the only Easy entries.
        /// </summary>
        private static void SetTable(string[] names, int[] scores, string[] difficulties)
        {
            for (int i = 0; i < 20; i++)
            {
                HighScores.PlayerNames[i] = i < names.Length ? names[i] : "---";
                HighScores.Scores[i] = i < scores.Length ? scores[i] : 0;
                HighScores.Difficulty[i] = i < difficulties.Length ? difficulties[i] : "Insane";
            }
        }

        [Fact]
        public void ARunThatFallsAtEasyIsSavedAndReadBackAtTheNextStart()
        {
            SetTable(new string[0], new int[0], new[] { "Easy", "Easy", "Easy", "Easy", "Easy" });
            // No more platforms come: the player runs right, off the end of the last one.
            Level level = fixture.NewLevel();
            fixture.Step(level, GameFixture.Frame, GameFixture.Pad(Buttons.RightTrigger));
            // With an empty name, no columns and "X" on the low row too, every generated column is
            // empty.
            GameFixture.FillRows(level, "Easy", "X", 0, "X");
            // At most 30 s of frames, stopping as soon as the player dies.
            for (int i = 0; i < 30 * 60 && level.Player.IsAlive; i++)
                fixture.Step(level, GameFixture.Frame, GameFixture.Pad(Buttons.DPadRight));

            // 100 for Easy, and 100 a second.
            Assert.False(level.Player.IsAlive);
            Assert.Equal("Easy", level.CurrentDifficulty);
            // The seconds are read from the level, since how long the fall takes is not fixed
            // here.
            int score = 100 + 100 * level.timeSec;
            Assert.Equal(score, level.CurrentHighScore);
            Assert.Equal(new[] { "Guest", "---" }, HighScores.PlayerNames[0..2]);
            Assert.Equal(new[] { score, 0 }, HighScores.Scores[0..2]);
            Assert.Equal("Easy", HighScores.Difficulty[0]);

            string[] lines = File.ReadAllLines(Path.Combine(fixture.SaveFolder, "EndlessPrincess", "HighScores.txt"));
            // Sixty lines: names in 0 to 19, scores in 20 to 39 and difficulties in 40 to 59, the
            // order in which Load reads them.
            Assert.Equal(60, lines.Length);
            Assert.Equal(new[] { "Guest", score.ToString(), "Easy" }, new[] { lines[0], lines[20], lines[40] });

            // The table is wiped to all "Insane" first, so the Easy entries seen after Load, the
            // untouched one in slot 1 included, can only come from the file.
            SetTable(new string[0], new int[0], new string[0]);
            HighScores.Load();
            Assert.Equal("Guest", HighScores.PlayerNames[0]);
            Assert.Equal(score, HighScores.Scores[0]);
            Assert.Equal("Easy", HighScores.Difficulty[0]);
            Assert.Equal("Easy", HighScores.Difficulty[1]);
        }

        [Fact]
        public void AScoreGoesAboveTheEntriesOfItsDifficultyThatItBeats()
        {
            SetTable(
                new[] { "n", "a", "b", "c", "d" },
                new[] { 0, 5000, 3000, 1000, 0 },
                new[] { "Normal", "Easy", "Easy", "Easy", "Normal" });

            // 39 s at Easy: 100 + 39 * 100.
            Level level = fixture.NewLevel(39);
            level.CurrentDifficulty = "Easy";
            // Called directly with no run played, so the score comes only from the difficulty and
            // the 39 s passed to NewLevel.
            level.OnPlayerKilled(null);

            // The lowest Easy row drops; the Normal row after the Easy rows stays where it was.
            Assert.Equal(new[] { "n", "a", "Guest", "b", "d", "---" }, HighScores.PlayerNames[0..6]);
            // 4000 sits between 5000 and 3000, while the Normal entries scoring 0 are not pushed
            // down even though they are lower.
            Assert.Equal(new[] { 0, 5000, 4000, 3000, 0, 0 }, HighScores.Scores[0..6]);
            Assert.Equal(new[] { "Normal", "Easy", "Easy", "Easy", "Normal", "Insane" }, HighScores.Difficulty[0..6]);
        }

        [Fact]
        public void TheComboRunningAtTheDeathCountsInTheScore()
        {
            // Two kills and no hit since: 100 for Easy, 1000 a kill of the biggest combo, 100 a second.
            Level level = fixture.NewLevel(39);
            level.CurrentDifficulty = "Easy";
            level.CurrentCombo = 2;
            level.OnPlayerKilled(null);

            // The running combo of 2 becomes the biggest combo at death: 100 + 2 × 1000 + 39 × 100
            // = 6000.
            Assert.Equal(2, level.BiggestCombo);
            Assert.Equal(100 + 2000 + 3900, level.CurrentHighScore);
        }

        [Fact]
        public void ADeathBetweenTwoSpikesIsSavedOnce()
        {
            SetTable(new string[0], new int[0], new[] { "Easy", "Easy", "Easy", "Easy", "Easy" });
            Level level = fixture.StartRun("Easy");
            GameFixture.FillRows(level, "Easy", "Spike", 4);
            level.CurrentLives = 1;
            // Out of reach until two spikes have come, then held between them, touching both.
            List<Enemy> enemies = (List<Enemy>)typeof(Level).GetField("enemies", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(level);
            System.Action<int> betweenTwoSpikes = i =>
            {
                List<Enemy> spikes = enemies.FindAll(enemy => enemy.cEnemyType == "Spike");
                level.Player.Position = spikes.Count < 2 ? new Vector2(200, 100)
                    : new Vector2((spikes[0].Position.X + spikes[1].Position.X) / 2, 400);
            };
            for (int i = 0; i < 20 * 60 && level.Player.IsAlive; i++)
                fixture.Step(level, GameFixture.Frame, GameFixture.Pad(), betweenTwoSpikes);

            Assert.False(level.Player.IsAlive);
            // With five empty Easy slots, slot 1 still holding "---" shows that the one death
            // entered a single row.
            Assert.Equal(new[] { "Guest", "---" }, HighScores.PlayerNames[0..2]);
        }
    }
}
