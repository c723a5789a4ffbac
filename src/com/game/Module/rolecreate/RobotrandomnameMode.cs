/*
 * Picks random robot names by sex from a text asset loaded from Resources. The asset is parsed
 * once, on first use, into male and female lists. getRandomName returns a random entry, or an
 * empty string when the list for that sex is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;

namespace com.game.module.login.rolecreate
{
    /// <summary>
    /// Names given to the robot players, per sex, from Resources/Config/RobotRandomName.txt.
    /// </summary>
    public class RobotrandomnameMode : BaseMode<RobotrandomnameMode>
    {
        private const string NAME_FILE = "Config/RobotRandomName";

        private List<string> maleNames = new List<string>();
        private List<string> femaleNames = new List<string>();
        private bool loaded;

        public void LoadRandomNameData()
        {
            if (loaded)
            {
                return;
            }
            // The flag is set before loading, so a missing asset is not looked up again. Both
            // lists then stay empty for good.
            loaded = true;
            TextAsset asset = Resources.Load<TextAsset>(NAME_FILE);
            if (asset == null)
            {
                return;
            }
            foreach (string line in asset.text.Split('\n'))
            {
                // Each line holds a keyword and then names, separated by spaces or tabs. For
                // example, "male A B" adds A and B to maleNames. Trim also strips the carriage
                // return from Windows line endings.
                string[] parts = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                // A line with no name after the keyword, or with any other keyword, is skipped.
                if (parts.Length < 2 || (parts[0] != "male" && parts[0] != "female"))
                {
                    continue;
                }
                List<string> list = parts[0] == "male" ? maleNames : femaleNames;
                for (int i = 1; i < parts.Length; i++)
                {
                    list.Add(parts[i]);
                }
            }
        }

        /// <summary>
        /// sex 2 gives a woman's name, any other a man's.
        /// </summary>
        public string getRandomName(int sex)
        {
            LoadRandomNameData();
            List<string> names = sex == 2 ? femaleNames : maleNames;
            // The integer Range excludes its upper bound, so the index runs from 0 to Count-1.
            // With 3 names, the index is 0, 1 or 2.
            return names.Count > 0 ? names[UnityEngine.Random.Range(0, names.Count)] : string.Empty;
        }
    }
}
