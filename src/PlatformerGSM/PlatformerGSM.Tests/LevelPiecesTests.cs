/*
 * Exercises separate pieces of a level with the shared game: landing on and riding a platform, the
 * frame steps of AnimationPlayer, the overlay colour after the difficulty rises to Normal, and the
 * potion's extra life. The level tests step levels through GameFixture, while the animation test
 * drives an AnimationPlayer by hand with a small texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformerGSM;
using Xunit;

namespace PlatformerGSM.Tests
{
    [Collection("Game")]
    public class LevelPiecesTests
    {
        private GameFixture fixture;

        public LevelPiecesTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ThePlayerLandsOnAPlatformAndRidesItLeft()
        {
            Level level = fixture.NewLevel();
            // Half a second of standing still is enough to fall onto a platform, feet at 550, and
            // onto exactly one tile.
            fixture.Step(level, 0.5f, GameFixture.Pad());
            Assert.True(level.Player.IsOnGround);
            Assert.Equal(550, level.Player.Position.Y);
            MovableTile platform = Assert.Single(level.movableTiles, tile => tile.PlayerIsOn);

            float x = level.Player.Position.X, platformX = platform.Position.X;
            fixture.Step(level, 1.0f, GameFixture.Pad());
            // Platform and player both move 50 left in one second, so the player is carried at the
            // platform's speed.
            Assert.Equal(platformX - 50, platform.Position.X, 0.1f);
            Assert.Equal(x - 50, level.Player.Position.X, 0.1f);
            Assert.True(platform.PlayerIsOn);
        }

        [Fact]
        public void AnimationFramesAdvanceLoopAndHoldTheLast()
        {
            // A 6 × 2 texture holds three frames 2 wide, and each Draw adds 0.15 s against a frame
            // time of 0.1 s. So the first Draw steps to frame 1, and four more pass frame 2, where
            // the non-looping strip holds.
            Texture2D texture = new Texture2D(fixture.Game.GraphicsDevice, 6, 2);
            Animation once = new Animation(texture, 0.1f, false, 2, 3);
            Animation looping = new Animation(texture, 0.1f, true, 2, 3);
            AnimationPlayer sprite = new AnimationPlayer();
            SpriteBatch spriteBatch = new SpriteBatch(fixture.Game.GraphicsDevice);
            GameTime frame = new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromSeconds(0.15));

            spriteBatch.Begin();
            sprite.PlayAnimation(once);
            sprite.Draw(frame, spriteBatch, Vector2.Zero, SpriteEffects.None, Color.White);
            Assert.Equal(1, sprite.FrameIndex);
            for (int i = 0; i < 4; i++)
                sprite.Draw(frame, spriteBatch, Vector2.Zero, SpriteEffects.None, Color.White);
            Assert.Equal(2, sprite.FrameIndex);

            // Replaying the same animation keeps its frame, while a different one restarts at 0.
            // Then 0.3 s, three frame times, brings the looping strip round to 0.
            sprite.PlayAnimation(once);
            Assert.Equal(2, sprite.FrameIndex);
            sprite.PlayAnimation(looping);
            Assert.Equal(0, sprite.FrameIndex);
            for (int i = 0; i < 2; i++)
                sprite.Draw(frame, spriteBatch, Vector2.Zero, SpriteEffects.None, Color.White);
            Assert.Equal(0, sprite.FrameIndex);
            spriteBatch.End();
        }

        [Fact]
        public void TheOverlayBlendsItsColourWhenTheDifficultyRises()
        {
            Level level = fixture.StartRun("Normal");
            // Frames are drawn as well as updated, as in play; the ±3 allows for rounding of the
            // colour bytes.
            fixture.Step(level, 1.0f, GameFixture.Pad(), draw: true);
            Color halfway = Color.Lerp(Color.LightGoldenrodYellow, Color.LightSteelBlue, 0.5f);
            Assert.InRange(level.FullScreen.currentColor.R, halfway.R - 3, halfway.R + 3);
            Assert.InRange(level.FullScreen.currentColor.B, halfway.B - 3, halfway.B + 3);

            fixture.Step(level, 1.0f, GameFixture.Pad(), draw: true);
            Assert.InRange(level.FullScreen.currentColor.B, Color.LightSteelBlue.B - 3, Color.LightSteelBlue.B);

            // Some 4.1 s after the rise, the overlay is expected back at its first colour exactly.
            fixture.Step(level, 2.1f, GameFixture.Pad(), draw: true);
            Assert.Equal(Color.LightGoldenrodYellow, level.FullScreen.currentColor);
        }

        [Fact]
        public void ThePrincessDropsAPotionThatAddsALife()
        {
            Level level = fixture.StartRun("Normal");

            // The player waits, blocking, on the potion's way, until the princess's pass comes.
            float waited = 0;
            // Each pass is ten updates of 0.1 s that pin the player still at (1150, 240) with B
            // held, until a life is gained or 900 s pass.
            while (level.CurrentLives == 3 && waited < 900)
            {
                fixture.Step(level, 1.0f, GameFixture.Pad(Buttons.B), i =>
                {
                    level.Player.Position = new Vector2(1150, 240);
                    level.Player.velocity = Vector2.Zero;
                }, 0.1f);
                waited += 1.0f;
            }

            Assert.Equal(1, level.ExtraLives);
            Assert.Equal(4, level.CurrentLives);
        }
    }
}
