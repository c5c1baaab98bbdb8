using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using PlatformerGSM;
using Xunit;

// MonoGame ties the graphics device to the thread that first used it: one game, one thread.
[assembly: CollectionBehavior(DisableTestParallelization = true, MaxParallelThreads = 1)]

namespace PlatformerGSM.Tests
{
    /// <summary>
    /// The collection makes xUnit build one GameFixture and hand it to every test class marked
    /// [Collection("Game")], so they all share one game and one device.
    /// </summary>
    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }

    /// <summary>
    /// The one game of the test run, started as Program starts it, saving into a folder of its own.
    /// </summary>
    public class GameFixture : IDisposable
    {
        /// <summary>
        /// 1 / 60.0f keeps the division in floating point. 1 / 60 would be integer division and
        /// give 0.
        /// </summary>
        internal const float Frame = 1 / 60.0f;
        internal GameStateManagementGame Game;
        /// <summary>
        /// A new Guid gives each run its own folder, so high scores saved by one run never reach
        /// the next. Dispose deletes the folder.
        /// </summary>
        internal string SaveFolder = Path.Combine(Path.GetTempPath(), "EndlessPrincessTests" + Guid.NewGuid());
        private SpriteBatch spriteBatch;

        public GameFixture()
        {
            // The start saves into the local application-data folder, which is this one here.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", SaveFolder);
            // The variable is set before the game is built, so the first save of the start already
            // lands in SaveFolder.
            Game = new GameStateManagementGame();
            // The device needed by the SpriteBatch below exists only once the game has run its
            // first frame.
            Game.RunOneFrame();
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);
        }

        /// <summary>
        /// A new level, built as the game builds one.
        /// </summary>
        internal Level NewLevel(double seconds = 0)
        {
            return new Level(Game.Services, TitleContainer.OpenStream("Content/Levels/0.txt"), 0, TimeSpan.FromSeconds(seconds));
        }

        internal static GamePadState Pad(params Buttons[] buttons)
        {
            // Sticks and triggers stay at rest. Only the given buttons count as held.
            return new GamePadState(Vector2.Zero, Vector2.Zero, 0.0f, 0.0f, buttons);
        }

        /// <summary>
        /// Runs the level for a while with the controller held so, calling back after each update.
        /// </summary>
        internal void Step(Level level, float seconds, GamePadState pad, Action<int> afterEach = null, float frame = Frame, bool draw = false)
        {
            // One GameTime is reused for every update, so each update sees the same elapsed time
            // and a total time of zero.
            GameTime gameTime = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(frame));
            // The update count is seconds / frame, rounded. For example, 0.5 s at 1/60 gives 30
            // updates, and 1 s at a 0.1 s frame gives 10.
            for (int i = 0; i < Math.Round(seconds / frame); i++)
            {
                level.Update(gameTime, new KeyboardState(), pad, new TouchCollection(), new AccelerometerState(), DisplayOrientation.Default);
                if (afterEach != null)
                    afterEach(i);
                if (draw)
                    Draw(level, gameTime);
            }
        }

        internal void Draw(Level level, GameTime gameTime)
        {
            spriteBatch.Begin();
            level.Draw(gameTime, spriteBatch);
            spriteBatch.End();
        }

        /// <summary>
        /// Starts the run at Easy, then raises the difficulty with the combo that takes it there.
        /// </summary>
        internal Level StartRun(string difficulty)
        {
            Level level = NewLevel();
            Step(level, Frame, Pad(Buttons.RightTrigger));
            // The difficulty's index in level.Difficulty picks the combo beside it: 0, 2, 4 or 8.
            // A name not in the array gives -1, and the indexing throws.
            level.BiggestCombo = new int[] { 0, 2, 4, 8 }[Array.IndexOf(level.Difficulty, difficulty)];
            // The difficulty is checked only after three more updates with nothing pressed.
            Step(level, 3 * Frame, Pad());
            Assert.Equal(difficulty, level.CurrentDifficulty);
            return level;
        }

        /// <summary>
        /// Fills the generated rows of a difficulty: nothing on the top row, the name on the
        /// middle row for the first columns only, and platforms (or what is given) all along the low row.
        /// </summary>
        internal static void FillRows(Level level, string difficulty, string name, int columns, string low = "Block")
        {
            string[] top = Row(level, difficulty, "Top"), mid = Row(level, difficulty, "Mid"), lowRow = Row(level, difficulty, "Low");
            // Only the first 99 columns are written. A row shorter than 99 throws.
            for (int i = 0; i < 99; i++)
            {
                top[i] = "X";
                mid[i] = i < columns ? name : "X";
                lowRow[i] = low;
            }
        }

        internal static string[] Row(Level level, string difficulty, string row)
        {
            // Reads the public field named like "EasyMidRow". A misspelt name makes GetField
            // return null, and GetValue then throws.
            return (string[])typeof(LevelGen).GetField(difficulty + row + "Row").GetValue(level.Generator);
        }

        public void Dispose()
        {
            Game.Dispose();
            if (Directory.Exists(SaveFolder))
                Directory.Delete(SaveFolder, true);
        }
    }
}
