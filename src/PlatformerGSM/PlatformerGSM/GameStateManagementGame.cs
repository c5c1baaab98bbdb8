/*
 * Runs one level at a time at 1280 by 720: LoadContent opens the save storage and reads the high
 * scores before the first level loads, Update reads the first gamepad or the keyboard, replaces a
 * finished level on a fresh A press and then updates the current level, and Draw clears to black
 * and draws the level in one sprite batch.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using EasyStorage;

namespace PlatformerGSM
{
    /// <summary>
    /// The game: it reads the controller, runs the level and draws it,
    /// and starts a new run when the last one is over.
    /// </summary>
    class GameStateManagementGame : Game
    {
        public static GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private Level level;
        private GamePadState previousGamePadState;

        public Level Level
        {
            get { return level; }
        }

        public GameStateManagementGame()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // The storage must exist before HighScores.Load reads through it.
            Global.SaveDevice = new SaveDevice(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create));
            HighScores.Load();

            LoadLevel();
        }

        private void LoadLevel()
        {
            // Every run reads the same level file from the title container.
            level = new Level(Services, TitleContainer.OpenStream("Content/Levels/0.txt"), 0, TimeSpan.Zero);
        }

        protected override void Update(GameTime gameTime)
        {
            KeyboardState keyboardState = Keyboard.GetState();
            GamePadState gamePadState = GamePad.GetState(PlayerIndex.One);
            // With no gamepad connected, the state is built from the keyboard, so the same button
            // checks serve both.
            if (!gamePadState.IsConnected)
                gamePadState = Xbox360Controller.GetState(keyboardState);

            if (gamePadState.IsButtonDown(Buttons.Back))
                Exit();

            // When the player is dead, A ends the run (its score is saved already) and starts a new one.
            if (!level.Player.IsAlive && gamePadState.IsButtonDown(Buttons.A) && previousGamePadState.IsButtonUp(Buttons.A))
            {
                // Disposed before the field is overwritten by the new level.
                level.Dispose();
                LoadLevel();
            }
            // Stored after the check, so A must be released and pressed again; holding it does not
            // start run after run.
            previousGamePadState = gamePadState;

            level.Update(gameTime, keyboardState, gamePadState, TouchPanel.GetState(), new AccelerometerState(), Window.CurrentOrientation);

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin();
            level.Draw(gameTime, spriteBatch);
            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
