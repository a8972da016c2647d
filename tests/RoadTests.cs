/*
 * Builds and removes roads on the small level by clicks and drags, tracking the budget to read off
 * each tile's cost.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace PathPlanner.Tests
{
    [Collection("Game")]
    public class RoadTests
    {
        private readonly Level _level;

        public RoadTests(GameFixture fixture)
        {
            _level = Input.SmallLevel(fixture.Game);
        }

        private bool HasRoad(int x, int y)
        {
            return _level.GetTileAt(new Point(x, y)).HasRoad;
        }

        [Fact]
        public void ClicksAndDragsBuildAndRemoveAtEachTilesCost()
        {
            Input.ClickTile(_level, 2, 1);
            Assert.True(HasRoad(2, 1));
            // A blank tile costs 10, so 100 less 10 leaves 90.
            Assert.Equal(90, _level.BudgetRemaining);

            Input.DragTiles(_level, 1, 3, 2, 3);
            Assert.True(HasRoad(1, 3) && HasRoad(2, 3));
            // Water and house together cost 70, leaving 20; removing the house then refunds 50,
            // giving 70, so water costs 20.
            Assert.Equal(20, _level.BudgetRemaining);

            Input.ClickTile(_level, 2, 3);
            Assert.False(HasRoad(2, 3));
            Assert.Equal(70, _level.BudgetRemaining);
        }

        [Fact]
        public void DragRemovingThroughTheStartKeepsItsRoad()
        {
            Input.DragTiles(_level, 2, 1, 3, 1);
            // Dragging from a road tile removes roads, and the tiles between the two points change
            // too, though only the end points are sent.
            Input.DragTiles(_level, 3, 1, 1, 1);

            Assert.False(HasRoad(2, 1) || HasRoad(3, 1));
            Assert.True(HasRoad(1, 1));
            Assert.Equal(100, _level.BudgetRemaining);
        }

        [Fact]
        public void DragThroughAMountainChangesNothing()
        {
            Input.DragTiles(_level, 1, 2, 3, 2);

            Assert.False(HasRoad(1, 2) || HasRoad(3, 2));
            Assert.Equal(100, _level.BudgetRemaining);
        }
    }
}
