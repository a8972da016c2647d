/*
 * Tests the level's HUD buttons on level 2: reset and main menu at y 800, and help at (1620, 880).
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace PathPlanner.Tests
{
    [Collection("Game")]
    public class HudTests
    {
        private readonly GameFixture _fixture;
        private readonly PathPlannerGame _game;
        private readonly Level _level;

        public HudTests(GameFixture fixture)
        {
            _fixture = fixture;
            _game = fixture.Game;
            _level = new Level(_game, _game.GraphicsDevice, _game.Content, 2);
        }

        [Fact]
        public void ResetReopensTheLevelWithNoRoadsAndMainMenuGoesBack()
        {
            var next = _level.Start + new Point(1, 0);
            // Builds a road on the tile to the right of the start, so the reset level has a road
            // to lose.
            Input.ClickTile(_level, next.X, next.Y);
            Input.Click(_level, 1620, 800);
            var reset = Assert.IsType<Level>(Input.Next(_game));

            Assert.Equal(2, reset.LevelNum);
            // The reset level is a fresh one, with its full budget and no road where one was
            // built.
            Assert.Equal(reset.Budget, reset.BudgetRemaining);
            Assert.False(reset.GetTileAt(next).HasRoad);
            // The old level still takes input here, and Next was cleared above, so it reports only
            // this click.
            Input.Click(_level, 1760, 800);
            Assert.IsType<MainMenu>(Input.Next(_game));
        }

        [Fact]
        public void HelpShowsAndHidesTheInstructionsBox()
        {
            var box = GameFixture.ColourOf(_level.Content.Load<Texture2D>("UI/HelpBox"));

            Input.Click(_level, 1620, 880);
            // Pixel (960, 300) takes the box's flat colour only while help is shown, and a second
            // click hides it again.
            Assert.Equal(box, _fixture.Render(_level)[300 * 1920 + 960]);
            Input.Click(_level, 1620, 880);
            Assert.NotEqual(box, _fixture.Render(_level)[300 * 1920 + 960]);
        }
    }
}
