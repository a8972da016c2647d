using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PathPlanner.Tests
{
    /// <summary>
    /// One real game for all tests: MonoGame has one GraphicsDevice, and Level.MouseFSM and
    /// Tile._level are static.
    /// </summary>
    public class GameFixture : IDisposable
    {
        internal PathPlannerGame Game { get; } = new PathPlannerGame();

        public GameFixture()
        {
            Game.RunOneFrame();
        }

        public void Dispose()
        {
            Game.Dispose();
        }

        /// <summary>
        /// Draws the state as the game does, into a 1920x960 target, and reads the frame back.
        /// </summary>
        internal Color[] Render(State state)
        {
            var device = Game.GraphicsDevice;
            using (var target = new RenderTarget2D(device, 1920, 960))
            using (var spriteBatch = new SpriteBatch(device))
            {
                device.SetRenderTarget(target);
                spriteBatch.Begin();
                state.Draw(new GameTime(), spriteBatch);
                spriteBatch.End();
                device.SetRenderTarget(null);
                var pixels = new Color[1920 * 960];
                target.GetData(pixels);
                return pixels;
            }
        }

        /// <summary>
        /// The colour of a flat placeholder texture.
        /// </summary>
        internal static Color ColourOf(Texture2D texture)
        {
            var pixel = new Color[1];
            texture.GetData(0, new Rectangle(0, 0, 1, 1), pixel, 0, 1);
            return pixel[0];
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }

    /// <summary>
    /// Feeds states the mouse and reads which state the game was told to change to.
    /// </summary>
    internal static class Input
    {
        private static readonly GameTime _time = new GameTime();

        public static void Move(State state, int x, int y, bool pressed)
        {
            var button = pressed ? ButtonState.Pressed : ButtonState.Released;
            state.Update(_time, new KeyboardState(), new MouseState(x, y, 0, button,
                ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released));
        }

        public static void Click(State state, int x, int y)
        {
            Move(state, x, y, true);
            Move(state, x, y, false);
        }

        /// <summary>
        /// Clicks the centre of the tile at grid cell (x, y).
        /// </summary>
        public static void ClickTile(State state, int x, int y)
        {
            Click(state, Centre(x), Centre(y));
        }

        /// <summary>
        /// Presses on one tile, moves to another and releases there.
        /// </summary>
        public static void DragTiles(State state, int x0, int y0, int x1, int y1)
        {
            Move(state, Centre(x0), Centre(y0), true);
            Move(state, Centre(x1), Centre(y1), true);
            Move(state, Centre(x1), Centre(y1), false);
        }

        private static int Centre(int cell)
        {
            return cell * Tile.TileSize + Tile.TileSize / 2;
        }

        /// <summary>
        /// Levels/small.csv: budget 100, A 80, B 60, C 20; S at (1,1), F at (4,1), a mountain at
        /// (2,2), water at (1,3), a house at (2,3).
        /// </summary>
        public static Level SmallLevel(PathPlannerGame game)
        {
            return new Level(game, game.GraphicsDevice, "Levels/small.csv", 1);
        }

        /// <summary>
        /// The state that ChangeState was last handed, taken so the next test starts with none.
        /// </summary>
        public static State Next(PathPlannerGame game)
        {
            var field = typeof(PathPlannerGame).GetField("_nextState", BindingFlags.NonPublic | BindingFlags.Instance);
            var next = (State)field.GetValue(game);
            field.SetValue(game, null);
            return next;
        }

        public static State Current(PathPlannerGame game)
        {
            return (State)typeof(PathPlannerGame)
                .GetField("_currentState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
        }
    }
}
