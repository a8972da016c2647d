/*
 * Creates one game and runs its loop, disposing the game once Run returns.
 */
namespace PathPlanner
{
    /// <summary>
    /// Starts the game.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            using (var game = new PathPlannerGame())
            {
                game.Run();
            }
        }
    }
}
