/*
 * Clickable on-screen button whose hit area is its texture's size placed at Position. Update must
 * run every frame with the current mouse state: it keeps this frame's and last frame's mouse, sets
 * the hover flag and fires Click when the left button is released over an enabled button. Draw
 * then uses the hover flag to tint the texture grey and centres the optional Text over it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace PathPlanner
{
    class Button
    {
        private MouseState _currentMouse;

        private SpriteFont _font;

        private float _fontScale;

       

        private bool _isHovering;
        public bool IsEnabled { get { return _isEnabled; } set { _isEnabled = value; } }

        private bool _isEnabled;
        /// <summary>
        /// IsPressed is true only for the Update in which Click fired. It is cleared on a later
        /// Update while the mouse is over the button, but not while the mouse is elsewhere, so
        /// callers reset it themselves.
        /// </summary>
        public bool IsPressed { get { return _isPressed; } set { _isPressed = value; } }
        private bool _isPressed;
        public SoundEffect SoundButton { get { return _soundButton; } set { _soundButton = value; } }
        private SoundEffect _soundButton;
        /// <summary>
        /// _previousMouse starts as a default MouseState with the left button released, so no click
        /// can fire on the very first Update.
        /// </summary>
        private MouseState _previousMouse;
        private Texture2D _texture;
        public event EventHandler Click;
        public bool Clicked { get; private set; }
        public Color PenColor { get; set; }
        public Vector2 Position { get; set; }
        public Rectangle Rectangle
        {
            get
            {
                return new Rectangle((int)Position.X, (int)Position.Y,
                    _texture.Width, _texture.Height);
            }
        }

        public string Text { get; set; }

        public Button(Texture2D texture, SpriteFont font)
        {
            _texture = texture;
            _font = font;

            PenColor = Color.Black;
            _isEnabled = true;
            _isPressed = false;
            _fontScale = 1;
        }

        public Button(Texture2D texture, SpriteFont font, float fontScale) : this(texture, font)
        {
            
            _fontScale = fontScale;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            var color = Color.White;
            if (_isHovering || !IsEnabled)
            {
                color = Color.Gray;
            }

            spriteBatch.Draw(_texture, Rectangle, color);

            

            if(!string.IsNullOrEmpty(Text))
            {
                // Centres the scaled text on the button: e.g. a 200-wide button at X 200 with text
                // measuring 80 at scale 1 gives x = 200 + 100 - 40 = 260.
                var x = (Rectangle.X + (Rectangle.Width / 2)) - (_font.MeasureString(Text).X * _fontScale / 2);
                var y = (Rectangle.Y + (Rectangle.Height / 2)) - (_font.MeasureString(Text).Y * _fontScale / 2);

                spriteBatch.DrawString(_font, Text, new Vector2(x, y),
                    PenColor, 0f, new Vector2(0, 0), new Vector2(_fontScale, _fontScale),
                    SpriteEffects.None, 0);
            }
        }

        public void Update(GameTime gameTime, MouseState mouseState)
        {
            _previousMouse = _currentMouse;
            _currentMouse = mouseState;
            var mouseRectangle = new Rectangle(_currentMouse.X, _currentMouse.Y,
                1, 1);

            _isHovering = false;

            

            if (mouseRectangle.Intersects(Rectangle) && _isEnabled == true)
            {
                

                _isHovering = true;

                // A click is the release edge, pressed last frame and released now, so holding the
                // button down does not repeat the event.
                if (_currentMouse.LeftButton == ButtonState.Released && _previousMouse.LeftButton == ButtonState.Pressed)
                {

                    _isPressed = true;
                    
                    Click?.Invoke(this, new EventArgs());
                }
                else
                    _isPressed = false;
            }
        }
    }
}
