/*
 * Checks the player's fights with enemies: which move kills which enemy kind at which standing
 * height, how often a striker attacks, and how a hit takes a life and then shields the player for
 * about two seconds. Enemies are placed by filling the generated rows through GameFixture, except
 * the striker, which is built and updated by hand.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformerGSM;
using Xunit;

namespace PlatformerGSM.Tests
{
    [Collection("Game")]
    public class PlayerTests
    {
        private GameFixture fixture;

        public PlayerTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Each row gives the difficulty, the enemy kind, the button, the player's feet height and
        /// the combo expected. A LowFlyer dies to X at height 470 but not at 550.
        /// </summary>
        [Theory]
        [InlineData("Easy", "Grunt", Buttons.X, 550, 1)]
        [InlineData("Easy", "Flyer", Buttons.Y, 550, 1)]
        [InlineData("Easy", "Crasher", Buttons.B, 550, 1)]
        [InlineData("Hard", "LowFlyer", Buttons.X, 470, 1)]
        [InlineData("Hard", "LowFlyer", Buttons.X, 550, 0)]
        public void EachMoveKillsItsEnemyKind(string difficulty, string enemy, Buttons button, int feet, int kills)
        {
            Level level = fixture.StartRun(difficulty);
            GameFixture.FillRows(level, difficulty, enemy, 1);

            // The player waits for the enemy at one place, the move pressed anew every other frame (held, for a block).
            for (int i = 0; i < 12 * 60; i++)
            {
                // A new press every other frame, so X and Y count as fresh presses, while B, the
                // block, stays held.
                bool pressed = button == Buttons.B || i % 2 == 0;
                fixture.Step(level, GameFixture.Frame, pressed ? GameFixture.Pad(button) : GameFixture.Pad());
                level.Player.Position = new Vector2(900, feet);
            }

            Assert.Equal(kills, level.CurrentCombo);
            // Three lives left means the enemy never hurt the player on its way.
            Assert.Equal(3, level.CurrentLives);
        }

        [Fact]
        public void AStrikerPastTheFieldAttacksAgainAfterItsAttack()
        {
            // It stands still here, so that its attack loop has the time to come round.
            Level level = fixture.NewLevel();
            // Built directly at (700, 422) with speed 0, so it never leaves; attacks are counted
            // on the frames where IsAttacking turns true.
            Enemy striker = new Enemy(level, new Vector2(700, 422), "Striker");
            striker.MoveSpeed = 0;
            SpriteBatch spriteBatch = new SpriteBatch(fixture.Game.GraphicsDevice);
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(GameFixture.Frame));

            int attacks = 0;
            bool attacking = false;
            spriteBatch.Begin();
            for (int i = 0; i < 20 * 60; i++)
            {
                striker.Update(frame);
                striker.Draw(frame, spriteBatch);
                if (striker.IsAttacking && !attacking)
                    attacks++;
                attacking = striker.IsAttacking;
            }
            spriteBatch.End();
            // Twenty seconds give two separate attacks.
            Assert.Equal(2, attacks);
        }

        [Fact]
        public void AHitCostsOneLifeAndNoMoreForTwoSecondsAndTheLastLifeKills()
        {
            // Spikes hurt a player who comes down onto them: she is held just on their points.
            Level level = fixture.StartRun("Easy");
            GameFixture.FillRows(level, "Easy", "Spike", 4);
            System.Action<int> onTheSpikes = i => level.Player.Position = new Vector2(900, 400);

            float waited = 0;
            while (level.CurrentLives == 3 && waited < 20)
            {
                fixture.Step(level, GameFixture.Frame, GameFixture.Pad(), onTheSpikes);
                waited += GameFixture.Frame;
            }
            Assert.Equal(2, level.CurrentLives);
            Assert.True(level.Player.IsInvincible);

            // Under 2 s after the first hit the lives hold; by 2.1 s a second hit lands.
            fixture.Step(level, 1.9f, GameFixture.Pad(), onTheSpikes);
            Assert.Equal(2, level.CurrentLives);
            fixture.Step(level, 0.2f, GameFixture.Pad(), onTheSpikes);
            Assert.Equal(1, level.CurrentLives);
            Assert.True(level.Player.IsAlive);

            // Losing the last life ends the player.
            fixture.Step(level, 2.1f, GameFixture.Pad(), onTheSpikes);
            Assert.False(level.Player.IsAlive);
            Assert.Equal(0, level.CurrentLives);
        }
    }
}
