using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace PathPlanner
{
    /// <summary>
    /// The player's level scores, kept in one score file beside the game so they outlive it.
    /// </summary>
    public class ScoreManager
    {
        private static readonly string _fileName = Path.Combine(AppContext.BaseDirectory, "scores.xml");

        public List<LevelScore> LevelScores { get; set; } = new List<LevelScore>();

        /// <summary>
        /// Replaces the entry of the same level in place, else appends, so the list keeps the order
        /// in which levels were first scored.
        /// </summary>
        public void AddOrUpdate(LevelScore score)
        {
            int index = LevelScores.FindIndex(l => l.LevelNum == score.LevelNum);
            if (index != -1)
                LevelScores[index] = score;
            else
                LevelScores.Add(score);
        }

        /// <summary>
        /// Reads the score file; no file gives empty scores.
        /// </summary>
        public static ScoreManager Load()
        {
            if (!File.Exists(_fileName))
                return new ScoreManager();

            using (var reader = new StreamReader(_fileName))
            {
                return (ScoreManager)new XmlSerializer(typeof(ScoreManager)).Deserialize(reader);
            }
        }

        public static void Save(ScoreManager scoreManager)
        {
            using (var writer = new StreamWriter(_fileName))
            {
                new XmlSerializer(typeof(ScoreManager)).Serialize(writer, scoreManager);
            }
        }

        /// <summary>
        /// Gives empty scores; the callers save them straight away.
        /// </summary>
        public static ScoreManager WipeSave()
        {
            return new ScoreManager();
        }
    }
}
