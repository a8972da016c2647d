using Xunit;

namespace PathPlanner.Tests
{
    [Collection("Game")]
    public class StartTests
    {
        private readonly PathPlannerGame _game;

        public StartTests(GameFixture fixture)
        {
            _game = fixture.Game;
        }

        [Fact]
        public void FirstFrameShowsMainMenuWithLoadedScores()
        {
            Assert.IsType<MainMenu>(Input.Current(_game));
            Assert.NotNull(_game.PlayerScores);
        }
    }
}
