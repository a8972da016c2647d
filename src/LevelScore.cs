namespace PathPlanner
{
    /// <summary>
    /// The saved result of one level: the budget left and the rank it earned.
    /// </summary>
    public class LevelScore
    {
        public int LevelNum { get; set; }

        public int Score { get; set; }

        public string Rank { get; set; }
    }
}
