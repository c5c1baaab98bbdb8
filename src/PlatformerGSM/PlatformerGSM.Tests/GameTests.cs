/*
 * Drives the one shared game and fresh levels to check the start-up state and the timing of the
 * tutorial. The first test runs the game's own frames. The second steps levels at 1/60 s with a
 * held controller and reads the counters left by the tutorial and the row generator.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PlatformerGSM;
using Xunit;

namespace PlatformerGSM.Tests
{
    /// <summary>
    /// The "Game" collection builds its GameFixture once and hands it to every class in it, so
    /// these tests share one game and run one at a time.
    /// </summary>
    [Collection("Game")]
    public class GameTests
    {
        private GameFixture fixture;

        public GameTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void StartsAsProgramDoesAndRunsItsLevel()
        {
            GameStateManagementGame game = fixture.Game;
            Assert.Equal(1280, game.GraphicsDevice.Viewport.Width);
            Assert.Equal(720, game.GraphicsDevice.Viewport.Height);
            Assert.True(game.Level.Player.IsAlive);
            Assert.Equal("Tutorial", game.Level.CurrentDifficulty);

            float x = game.Level.movableTiles[0].Position.X;
            // One frame of the game's own loop must move the first platform left.
            game.RunOneFrame();
            Assert.True(game.Level.movableTiles[0].Position.X < x);
        }

        [Fact]
        public void TutorialCardsStepOnceASecondUntilTheRunStartsAtEasy()
        {
            Level level = fixture.NewLevel();
            // 5.5 s at 1/60 s is 330 updates; the test expects six cards by then and the run not
            // yet begun.
            fixture.Step(level, 5.5f, GameFixture.Pad(Buttons.RightShoulder));
            Assert.Equal(6, level.tutNums);
            Assert.Equal(6, level.tutTiles.Count);
            Assert.False(level.GameStart);

            fixture.Step(level, 5.0f, GameFixture.Pad(Buttons.RightShoulder));
            Assert.Equal(10, level.tutTiles.Count);
            Assert.True(level.GameStart);
            Assert.Equal("Easy", level.CurrentDifficulty);

            // A new column of the generated rows every 2.5 s.
            int counter = level.counter;
            fixture.Step(level, 5.0f, GameFixture.Pad());
            Assert.Equal(counter + 2, level.counter);

            // The trigger starts the run at once.
            level = fixture.NewLevel();
            fixture.Step(level, GameFixture.Frame, GameFixture.Pad(Buttons.RightTrigger));
            Assert.True(level.GameStart);
            Assert.Equal("Easy", level.CurrentDifficulty);
        }
    }
}
