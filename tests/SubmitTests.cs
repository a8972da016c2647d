/*
 * Presses Submit at (1760, 880) on the small level and checks when it ends the level and what it
 * saves.
 */
using Xunit;

namespace PathPlanner.Tests
{
    [Collection("Game")]
    public class SubmitTests
    {
        private readonly PathPlannerGame _game;
        private readonly Level _level;

        public SubmitTests(GameFixture fixture)
        {
            _game = fixture.Game;
            _game.PlayerScores = new ScoreManager();
            _level = Input.SmallLevel(_game);
        }

        private State Submit()
        {
            Input.Click(_level, 1760, 880);
            return Input.Next(_game);
        }

        [Fact]
        public void SubmitNeedsAJoinedRoadAndBudgetLeft()
        {
            Input.ClickTile(_level, 2, 1);
            // (2, 1) alone does not join start to finish, so Submit changes nothing.
            Assert.Null(Submit());

            Input.ClickTile(_level, 3, 1);
            Input.DragTiles(_level, 1, 3, 3, 3);
            Assert.Equal(0, _level.BudgetRemaining);
            // The road is joined now, but water 20, house 50 and blank 10 spent the last 80, and a
            // budget of 0 cannot submit.
            Assert.Null(Submit());

            Input.ClickTile(_level, 3, 3);
            // Removing (3, 3) refunds 10, so submitting with 10 left succeeds.
            Assert.IsType<Level.EndScreen>(Submit());
        }

        /// <summary>
        /// The road from start to end leaves 80; each extra tile spends more of it.
        /// </summary>
        [Theory]
        [InlineData(80, "A")]
        [InlineData(60, "B", 1, 3)]
        [InlineData(20, "C", 2, 3, 3, 3)]
        [InlineData(10, "D", 1, 3, 2, 3)]
        public void SubmitSavesBudgetLeftAndRankThenShowsTheEndScreen(int score, string rank, params int[] extraTiles)
        {
            // Tiles (2, 1) and (3, 1) join S to F for 20, leaving 80; a score equal to a rank's
            // cost earns that rank, and 10 is below C's 20, giving D.
            Input.DragTiles(_level, 2, 1, 3, 1);
            for (int i = 0; i < extraTiles.Length; i += 2)
                Input.ClickTile(_level, extraTiles[i], extraTiles[i + 1]);

            Assert.IsType<Level.EndScreen>(Submit());
            var saved = Assert.Single(ScoreManager.Load().LevelScores);
            Assert.Equal((1, score, rank), (saved.LevelNum, saved.Score, saved.Rank));
        }
    }
}
