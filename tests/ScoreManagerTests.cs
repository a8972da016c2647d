/*
 * Checks the score list in memory and through the score file beside the game, which these tests
 * overwrite.
 */
using System.Linq;
using Xunit;

namespace PathPlanner.Tests
{
    [Collection("Game")]
    public class ScoreManagerTests
    {
        [Fact]
        public void AddOrUpdateReplacesTheEntryOfAScoredLevelInPlace()
        {
            var scores = new ScoreManager();
            scores.AddOrUpdate(new LevelScore { LevelNum = 1, Score = 10, Rank = "C" });
            scores.AddOrUpdate(new LevelScore { LevelNum = 2, Score = 20, Rank = "B" });
            scores.AddOrUpdate(new LevelScore { LevelNum = 1, Score = 30, Rank = "A" });

            // Level 1 keeps first place with its new score of 30 rather than moving to the end.
            Assert.Equal(new[] { (1, 30), (2, 20) }, scores.LevelScores.Select(s => (s.LevelNum, s.Score)));
        }

        [Fact]
        public void SavedScoresAreWhatTheNextLoadGives()
        {
            var scores = new ScoreManager();
            scores.AddOrUpdate(new LevelScore { LevelNum = 2, Score = 70, Rank = "B" });
            scores.AddOrUpdate(new LevelScore { LevelNum = 1, Score = 90, Rank = "A" });
            ScoreManager.Save(scores);

            // Load gives the entries in saved order, 2 before 1, with their ranks intact.
            Assert.Equal(new[] { (2, 70, "B"), (1, 90, "A") },
                ScoreManager.Load().LevelScores.Select(s => (s.LevelNum, s.Score, s.Rank)));

            // Saving the wiped scores empties the file for later loads.
            ScoreManager.Save(ScoreManager.WipeSave());
            Assert.Empty(ScoreManager.Load().LevelScores);
        }
    }
}
