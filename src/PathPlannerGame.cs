using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PathPlanner
{
    /// <summary>
    /// The game: holds the window, the saved scores and the screen being shown.
    /// </summary>
    class PathPlannerGame : Game
    {
        private readonly GraphicsDeviceManager _graphics;
        private SpriteBatch _spriteBatch;
        private State _currentState;
        private State _nextState;

        /// <summary>
        /// The saved scores, loaded at start.
        /// </summary>
        public ScoreManager PlayerScores { get; set; }

        /// <summary>
        /// The number of levels, from level1.csv to level5.csv.
        /// </summary>
        public int NumLevels => 5;

        public PathPlannerGame()
        {
            // Level draws its background at 1920x960 and maps the mouse to a 60x30 grid of
            // 32-pixel tiles from the viewport.
            _graphics = new GraphicsDeviceManager(this)
            {
                PreferredBackBufferWidth = 1920,
                PreferredBackBufferHeight = 960
            };
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
        }

        protected override void LoadContent()
        {
            _spriteBatch = new SpriteBatch(GraphicsDevice);
            PlayerScores = ScoreManager.Load();
            _currentState = new MainMenu(this, GraphicsDevice, Content);
        }

        /// <summary>
        /// The new state takes over at the start of the next Update. The old one is not disposed,
        /// since the new one may go on using its ContentManager.
        /// </summary>
        public void ChangeState(State state)
        {
            _nextState = state;
        }

        protected override void Update(GameTime gameTime)
        {
            if (_nextState != null)
            {
                _currentState = _nextState;
                _nextState = null;
            }

            _currentState.Update(gameTime, Keyboard.GetState(), Mouse.GetState());
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            _spriteBatch.Begin();
            _currentState.Draw(gameTime, _spriteBatch);
            _spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
