/*
 * Checks how level files load: level 1 from content, the small test level, and two malformed files
 * that must throw ContentLoadException.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Xunit;

namespace PathPlanner.Tests
{
    [Collection("Game")]
    public class LevelFileTests
    {
        private readonly PathPlannerGame _game;

        public LevelFileTests(GameFixture fixture)
        {
            _game = fixture.Game;
        }

        [Fact]
        public void LevelOneLoadsWithTheHudBlockBlank()
        {
            var level = new Level(_game, _game.GraphicsDevice, _game.Content, 1);

            // A 60 by 30 grid fills the 1920x960 window in 32-pixel tiles.
            Assert.Equal(60, level.Width);
            Assert.Equal(30, level.Height);
            Assert.IsType<StartTile>(level.GetTileAt(level.Start));
            Assert.IsType<EndTile>(level.GetTileAt(level.End));
            // Corners (47, 21) and (58, 28) of the HUD block are blank, while (46, 21) to its left
            // and (47, 20) above it are not, which pins its edges.
            Assert.IsType<BlankTile>(level.GetTileAt(new Point(47, 21)));
            Assert.IsType<BlankTile>(level.GetTileAt(new Point(58, 28)));
            Assert.IsNotType<BlankTile>(level.GetTileAt(new Point(46, 21)));
            Assert.IsNotType<BlankTile>(level.GetTileAt(new Point(47, 20)));
        }

        [Fact]
        public void FirstRowGivesBudgetAndThresholdsAndTheOuterRingIsBlank()
        {
            var level = Input.SmallLevel(_game);

            // BudgetRemaining starts equal to Budget, and the A, B and C costs come from the
            // file's first row.
            Assert.Equal(new[] { 100, 100, 80, 60, 20 },
                new[] { level.Budget, level.BudgetRemaining, level.ARankCost, level.BRankCost, level.CRankCost });
            Assert.Equal(new Point(1, 1), level.Start);
            Assert.Equal(new Point(4, 1), level.End);
            // (3, 4) and (0, 2) lie on the grid's outer ring, which loads as blank tiles.
            Assert.IsType<BlankTile>(level.GetTileAt(new Point(3, 4)));
            Assert.IsType<BlankTile>(level.GetTileAt(new Point(0, 2)));
            Assert.IsType<WaterTile>(level.GetTileAt(new Point(1, 3)));
        }

        [Theory]
        [InlineData("Levels/unknown-letter.csv")]
        [InlineData("Levels/short-row.csv")]
        public void UnknownLetterOrRowOfAnotherLengthFails(string file)
        {
            Assert.Throws<ContentLoadException>(() => new Level(_game, _game.GraphicsDevice, file, 1));
        }
    }
}
