/*
 * Builds the level-selection screen: five level buttons stacked vertically, plus a button back to
 * the main menu, with later levels unlocked by recorded scores. The constructor loads the shared
 * texture and font before MakeButtons runs, because every button is built from them. Each frame,
 * Update polls the buttons and plays a click sound for pressed level buttons, and Draw renders the
 * buttons next to each level's score and rank. Clicking a button hands the game a new Level or
 * MainMenu state through ChangeState.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;

namespace PathPlanner.States
{
    /// <summary>
    /// Lets the player select which level to play.
    /// </summary>
    internal class LevelSelect : State
    {
        private Texture2D _buttonTexture;
        private SpriteFont _font;

        // Buttons
        private List<Button> _levelButtons;
        private Button _mainMenuButton;

        public LevelSelect(PathPlannerGame game, GraphicsDevice graphicsDevice, ContentManager content)
            : base(game, graphicsDevice, content)
        {
            _buttonTexture = _content.Load<Texture2D>("UI/TempButton");
            _font = _content.Load<SpriteFont>("UI/Font");
            // MakeButtons must come after the loads, because each button is constructed from
            // _buttonTexture and _font.
            MakeButtons();
        }

        private void MakeButtons()
        {
            // Only level one starts enabled; the other level buttons are unlocked by the score
            // loop at the end of this method.
            Button one = new(_buttonTexture, _font)
            {
                Position = new Vector2(200, 200),
                Text = "One",
                IsEnabled = true
            };
            // The anonymous delegate captures a fixed level number, so the shared LevelClick
            // handler knows which level to start.
            one.Click += delegate (object sender, EventArgs e) { LevelClick(sender, e, 1); };

            Button two = new(_buttonTexture, _font)
            {
                Position = new Vector2(200, 300),
                Text = "Two",
                IsEnabled = false
            };
            two.Click += delegate (object sender, EventArgs e) { LevelClick(sender, e, 2); };

            Button three = new(_buttonTexture, _font)
            {
                Position = new Vector2(200, 400),
                Text = "Three",
                IsEnabled = false
            };
            three.Click += delegate (object sender, EventArgs e) { LevelClick(sender, e, 3); };

            Button four = new(_buttonTexture, _font)
            {
                Position = new Vector2(200, 500),
                Text = "Four",
                IsEnabled = false
            };
            four.Click += delegate (object sender, EventArgs e) { LevelClick(sender, e, 4); };

            Button five = new(_buttonTexture, _font)
            {
                Position = new Vector2(200, 600),
                Text = "Five",
                IsEnabled = false
            };
            five.Click += delegate (object sender, EventArgs e) { LevelClick(sender, e, 5); };

            _mainMenuButton = new(_buttonTexture, _font)
            {
                Position = new Vector2(200, 700),
                Text = "Main Menu"
            };
            _mainMenuButton.Click += new EventHandler(MenuClick);

            _levelButtons = new List<Button> { one, two, three, four, five };

            // Starting at 1 pairs a score for level i with list index i, which is the next level's
            // button: a score with LevelNum 1 enables "Two", and LevelNum 4 enables "Five". Index
            // 0 is skipped because level one is already enabled, and no score can unlock anything
            // past "Five".
            for (int i = 1; i < _levelButtons.Count; i++)
            {
                if (_game.PlayerScores.LevelScores.FindIndex(l => l.LevelNum == i) != -1)
                {
                    _levelButtons[i].IsEnabled = true;
                }
            }
        }

        private void MenuClick(object sender, EventArgs e)
        {
            _game.ChangeState(new MainMenu(_game, _graphicsDevice, _content));
        }

        private void LevelClick(object sender, EventArgs e, int levelNumber)
        {
           _game.ChangeState(new Level(_game, _graphicsDevice, _content, levelNumber));
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (Button button in _levelButtons)
            {
                button.Draw(gameTime, spriteBatch);
            }

            _mainMenuButton.Draw(gameTime, spriteBatch);

            DrawScores(spriteBatch);
        }

        private void DrawScores(SpriteBatch spriteBatch)
        {
            // The loop runs i from 1 to 5 inclusive, so every level gets a row. The y value 100 +
            // i*100 lines the text up with its button: level 1's score is at y 200, beside the
            // button at 200, and its rank is 30 pixels lower at 230. The text sits at x 420, to
            // the right of the buttons.
            for (int i = 1; i <= _levelButtons.Count; i++)
            {
                // Get level
                int index = _game.PlayerScores.LevelScores.FindIndex(l => l.LevelNum == i);
                if (index != -1)
                {
                    spriteBatch.DrawString(_font, "Score: " + _game.PlayerScores.LevelScores[index].Score, new Vector2(420, 100 + i * 100), Color.Black);

                    spriteBatch.DrawString(_font, "Rank: " + _game.PlayerScores.LevelScores[index].Rank, new Vector2(420, 130 + i * 100), Color.Black);
                }
                else
                {
                    // Levels without a recorded score show N/A in the same positions, so the rows
                    // stay aligned.
                    spriteBatch.DrawString(_font, "Score: N/A", new Vector2(420, 100 + i * 100), Color.Black);

                    spriteBatch.DrawString(_font, "Rank: N/A", new Vector2(420, 130 + i * 100), Color.Black);
                }
            }
        }

        public override void Update(GameTime gameTime, KeyboardState keyboardState, MouseState mouseState)
        {
            foreach (Button button in _levelButtons) { 
                button.Update(gameTime, mouseState);

                // The click sound plays only for level buttons; the main menu button is updated
                // without it.
                if (button.IsPressed)
                {
                    button.SoundButton = _content.Load<SoundEffect>("Sounds//buttonClick");
                    button.SoundButton.Play();
                }
            }

            _mainMenuButton.Update(gameTime, mouseState);
        }

    }
}
