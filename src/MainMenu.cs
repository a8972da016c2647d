/*
 * Title screen state. The constructor loads the button texture, font and logo and builds five
 * buttons whose Click handlers do the real work. Update forwards the mouse to each button, which
 * may fire its handler during that call, and plays a click sound for any button that reports a
 * press. The handlers switch the game to a Level or LevelSelect state, exit the game, or wipe and
 * save the player's scores.
 */
using MonoGame.Extended.ViewportAdapters;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using PathPlanner.States;

namespace PathPlanner
{
    class MainMenu : State
    {
        private readonly Texture2D _buttonTexture;

        private readonly SpriteFont _font;
        private List<Button> _buttons;
        private readonly Texture2D _logo;
        
        public MainMenu(PathPlannerGame game,
            GraphicsDevice graphicsDevice, ContentManager content)
            : base(game, graphicsDevice, content)
        {
            _buttonTexture = _content.Load<Texture2D>("UI/TempButton");

            _font = _content.Load<SpriteFont>("UI/Font");
            _logo = _content.Load<Texture2D>("UI/Logo");
            MakeButtons();
        }

        private void MakeButtons()
        {
            var continueGameButton = new Button(_buttonTexture, _font) {
                Position = new Vector2(200, 300),
                Text = "Continue",
            };

            continueGameButton.Click += (sender, e) => LevelClick(sender, e, 1);

            var levelSelectButton = new Button(_buttonTexture, _font) {
                Position = new Vector2(200, 400),
                Text = "Level Select",
            };

            levelSelectButton.Click += (sender, e) => LevelClick(sender, e, 2);

            var quitButton = new Button(_buttonTexture, _font) {
                Position = new Vector2(200, 600),
                Text = "Quit",
            };
            quitButton.Click += QuitClick;

            var deleteSaveButton = new Button(_buttonTexture, _font) {
                Position = new Vector2(200, 500),
                Text = "Delete Scores",
            };
            deleteSaveButton.Click += DeleteSaveClick;

            var newGameButton = new Button(_buttonTexture, _font) {
                Position = new Vector2(200, 200),
                Text = "New Game",
            };

            newGameButton.Click += (sender, e) => LevelClick(sender, e, 3);

            // List order only sets update and draw order; the on-screen order comes from each
            // Position, with New Game at the top and Quit at the bottom.
            _buttons = new List<Button>() { continueGameButton, quitButton, levelSelectButton, deleteSaveButton, newGameButton };
        }

        /// <summary>
        /// Replaces the game's scores with the result of WipeSave and saves it, so the stored copy
        /// matches the one in memory.
        /// </summary>
        private void DeleteSaveClick(object sender, EventArgs e)
        {
            _game.PlayerScores = ScoreManager.WipeSave();
            ScoreManager.Save(_game.PlayerScores);
        }
        private void QuitClick(object sender, EventArgs e)
        {

            _game.Exit();
        }

        /// <summary>
        /// selectionNumber picks the action: 1 continues, 2 opens level select, and any other value
        /// starts a new game.
        /// </summary>
        private void LevelClick(object sender, EventArgs e, int selectionNumber)
        {
            //Continue
            if (selectionNumber == 1)
            {
                // Walks consecutive level numbers upward from 1 to find the longest unbroken run
                // of levels that have scores. E.g. scores for levels 1, 2 and 4 stop the walk at
                // 2, so play resumes at level 3. With no scores it stays 0 and level 1 starts.
                var lastCompletedLevel = 0;
                var resultIndex = _game.PlayerScores.LevelScores.FindIndex(i => i.LevelNum == 1);
                while (resultIndex != -1)
                {
                    lastCompletedLevel = _game.PlayerScores.LevelScores[resultIndex].LevelNum;
                    // The next search looks for the level after the one just found.
                    resultIndex = _game.PlayerScores.LevelScores.FindIndex(i => i.LevelNum == lastCompletedLevel + 1);
                }
                var nextLevel = ++lastCompletedLevel;
                // After the last level is done the next number would run past it, so it is held at
                // NumLevels.
                if (nextLevel > _game.NumLevels)
                    nextLevel = _game.NumLevels;
                _game.ChangeState(new Level(_game, _graphicsDevice, _content, nextLevel));
            }
            //Level Select
            else if (selectionNumber == 2)
            {
                _game.ChangeState(new LevelSelect(_game, _graphicsDevice, _content));
            }
            //New Game
            else
            {
                // New Game clears and saves scores the same way Delete Scores does, then loads
                // level 1.
                _game.PlayerScores = ScoreManager.WipeSave();
                ScoreManager.Save(_game.PlayerScores);
                _game.ChangeState(new Level(_game, _graphicsDevice, _content, 1));
            }
        }
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (var button in _buttons)
                button.Draw(gameTime, spriteBatch);
            spriteBatch.Draw(_logo, new Rectangle(100, 10, _logo.Width, _logo.Height), Color.White);
            spriteBatch.DrawString(_font, "Instructions: Connect the two green squares together with a road using the mouse.\nClick and drag to build, click and drag on existing roads to remove.\nEmpty tiles cost $10 to build roads, water $20, houses $50. You cannot build on mountains\nTry to get an A rank on every level!", new Vector2(600, 100),Color.White);
        }

        public override void Update(GameTime gameTime, KeyboardState keyboardState, MouseState mouseState)
        {
            foreach (var button in _buttons)
            {
                button.Update(gameTime, mouseState);
                if (button.IsPressed)
                {
                    // The click sound is fetched through the content manager on each press and
                    // played once.
                    button.SoundButton = _content.Load<SoundEffect>("Sounds//buttonClick");
                    button.SoundButton.Play();
                    // Clearing IsPressed here stops the sound repeating, because Button leaves the
                    // flag set while the mouse is off the button.
                    button.IsPressed = false;
                }
            }
        }
    }
}
