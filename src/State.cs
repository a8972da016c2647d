/*
 * Base for each screen the game switches between. The constructor stores the game, graphics device
 * and content manager in protected fields for subclasses, and read-only accessors expose them to
 * other code. Subclasses supply Draw and Update, and Update receives keyboard and mouse state from
 * the caller rather than reading input itself.
 */
using MonoGame.Extended.ViewportAdapters;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PathPlanner
{
    abstract class State
    {
        protected ContentManager _content;
        protected GraphicsDevice _graphicsDevice;
        protected PathPlannerGame _game;
        

        public ContentManager Content
        {
            get { return _content; }
        }

        internal GraphicsDevice GraphicsDevice => _graphicsDevice;

        internal PathPlannerGame Game => _game;
        
        

        public State(PathPlannerGame game, GraphicsDevice graphicsDevice, ContentManager content)
        {
            _game = game;
            
            _graphicsDevice = graphicsDevice;
            _content = content;

        }

        public abstract void Draw(GameTime gameTime, SpriteBatch spriteBatch);
        public abstract void Update(GameTime gameTime, KeyboardState keyboardState, MouseState mouseState);
       
    }
}
