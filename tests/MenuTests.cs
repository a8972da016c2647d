/*
 * Clicks each main-menu button at x 300 (y 230 new game, 330 continue, 430 level select, 530
 * delete scores, 630 quit) and checks the state change and the saved scores.
 */
using System.Reflection;
using Microsoft.Xna.Framework;
using PathPlanner.States;
using Xunit;

namespace PathPlanner.Tests
{
    [Collection("Game")]
    public class MenuTests
    {
        private readonly PathPlannerGame _game;

        public MenuTests(GameFixture fixture)
        {
            _game = fixture.Game;
        }

        /// <summary>
        /// Sets the game's scores to a B of 50 for each given level and writes them to the score
        /// file, so the copy in memory and the saved copy start out known.
        /// </summary>
        private MainMenu MenuWithScores(params int[] levels)
        {
            _game.PlayerScores = new ScoreManager();
            foreach (int level in levels)
                _game.PlayerScores.AddOrUpdate(new LevelScore { LevelNum = level, Score = 50, Rank = "B" });
            ScoreManager.Save(_game.PlayerScores);
            return new MainMenu(_game, _game.GraphicsDevice, _game.Content);
        }

        [Fact]
        public void FirstFrameShowsMainMenuWithLoadedScores()
        {
            // The fixture's RunOneFrame has already run LoadContent, which loads the scores and
            // sets the main menu.
            Assert.IsType<MainMenu>(Input.Current(_game));
            Assert.NotNull(_game.PlayerScores);
        }

        [Fact]
        public void NewGameWipesAndSavesScoresThenOpensLevelOne()
        {
            Input.Click(MenuWithScores(1, 2), 300, 230);

            Assert.Equal(1, Assert.IsType<Level>(Input.Next(_game)).LevelNum);
            Assert.Empty(_game.PlayerScores.LevelScores);
            // Reloading from the file shows the wipe was saved as well as made in memory.
            Assert.Empty(ScoreManager.Load().LevelScores);
        }

        /// <summary>
        /// The cases are no scores, (1, 2), (2, 1) and all five: the order of scoring does not
        /// matter, the highest scored level plus one opens, and with all five scored level 5 opens.
        /// </summary>
        [Theory]
        [InlineData(1)]
        [InlineData(3, 1, 2)]
        [InlineData(3, 2, 1)]
        [InlineData(5, 1, 2, 3, 4, 5)]
        public void ContinueOpensTheLevelAfterTheLastScored(int expected, params int[] scored)
        {
            Input.Click(MenuWithScores(scored), 300, 330);

            Assert.Equal(expected, Assert.IsType<Level>(Input.Next(_game)).LevelNum);
        }

        [Fact]
        public void LevelSelectEnablesALevelOnceTheOneBeforeIsScored()
        {
            Input.Click(MenuWithScores(1), 300, 430);
            var select = Assert.IsType<LevelSelect>(Input.Next(_game));

            // With only level 1 scored, the button at 430 gives no state, while 330 opens level 2
            // and 730 goes back.
            Input.Click(select, 300, 430);
            Assert.Null(Input.Next(_game));
            Input.Click(select, 300, 330);
            Assert.Equal(2, Assert.IsType<Level>(Input.Next(_game)).LevelNum);
            Input.Click(select, 300, 730);
            Assert.IsType<MainMenu>(Input.Next(_game));
        }

        [Fact]
        public void DeleteScoresWipesAndSavesAndStaysOnTheMenu()
        {
            Input.Click(MenuWithScores(1), 300, 530);

            Assert.Null(Input.Next(_game));
            Assert.Empty(_game.PlayerScores.LevelScores);
            Assert.Empty(ScoreManager.Load().LevelScores);
        }

        [Fact]
        public void QuitExitsTheGame()
        {
            Input.Click(MenuWithScores(), 300, 630);

            // Quitting is not a state change, so the test reads the private _shouldExit flag of
            // the base Game class.
            Assert.True((bool)typeof(Game).GetField("_shouldExit", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_game));
        }
    }
}
