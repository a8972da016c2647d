/*
 * Renders the small level after one road click and checks two pixels of the frame, each indexed as
 * row times 1920 plus column.
 */
using Xunit;

namespace PathPlanner.Tests
{
    [Collection("Game")]
    public class DrawingTests
    {
        private readonly GameFixture _fixture;

        public DrawingTests(GameFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void RoadTileShowsTheRoadSheetAndTheStartIsGreen()
        {
            var level = Input.SmallLevel(_fixture.Game);
            Input.ClickTile(level, 2, 1);
            Input.Move(level, 1800, 700, false);

            var frame = _fixture.Render(level);

            // With 32-pixel tiles, pixel (80, 48) lies in tile (2, 1), where the road was built,
            // and (48, 48) lies in the start tile (1, 1).
            Assert.Equal(GameFixture.ColourOf(level.RoadTextureSheet), frame[48 * 1920 + 80]);
            var start = frame[48 * 1920 + 48];
            Assert.True(start.R == 0 && start.B == 0 && start.G > 0, start.ToString());
        }
    }
}
