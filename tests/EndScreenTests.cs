/*
 * Drives the end screen that follows a level through its three buttons, reading each ChangeState
 * target with Input.Next, which also clears it so each assert sees only the latest click.
 */
using Xunit;

namespace PathPlanner.Tests
{
    [Collection("Game")]
    public class EndScreenTests
    {
        private readonly PathPlannerGame _game;

        public EndScreenTests(GameFixture fixture)
        {
            _game = fixture.Game;
        }

        private Level.EndScreen EndScreenOf(int levelNum)
        {
            var level = new Level(_game, _game.GraphicsDevice, _game.Content, levelNum);
            return new Level.EndScreen(_game, _game.GraphicsDevice, level.Content, level);
        }

        [Fact]
        public void ButtonsOpenNextLevelRetryOrMainMenu()
        {
            var endScreen = EndScreenOf(1);

            // The buttons sit at x 960: y 430 opens the next level, 530 retries the same level and
            // 630 returns to the main menu.
            Input.Click(endScreen, 960, 430);
            Assert.Equal(2, Assert.IsType<Level>(Input.Next(_game)).LevelNum);
            Input.Click(endScreen, 960, 530);
            Assert.Equal(1, Assert.IsType<Level>(Input.Next(_game)).LevelNum);
            Input.Click(endScreen, 960, 630);
            Assert.IsType<MainMenu>(Input.Next(_game));
        }

        [Fact]
        public void NextLevelIsDisabledOnTheLastLevel()
        {
            Input.Click(EndScreenOf(5), 960, 430);

            // Level 5 is the last of NumLevels, so this click changes no state and Next stays
            // null.
            Assert.Null(Input.Next(_game));
        }
    }
}
