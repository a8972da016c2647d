using System;
using System.Reflection;
using Microsoft.Xna.Framework;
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

        public static void Drag(State state, int x0, int y0, int x1, int y1)
        {
            Move(state, x0, y0, true);
            Move(state, x1, y1, true);
            Move(state, x1, y1, false);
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
