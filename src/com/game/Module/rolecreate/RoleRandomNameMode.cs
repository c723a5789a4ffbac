using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;

namespace com.game.module.login.rolecreate
{
    /// <summary>
    /// Random role names: a family name (one or two characters) and a given name for the sex,
    /// from Resources/Config/RoleRandomName.txt.
    /// </summary>
    public class RoleRandomNameMode : BaseMode<RoleRandomNameMode>
    {
        private const string NAME_FILE = "Config/RoleRandomName";

        private List<string> singleFamilys = new List<string>();
        private List<string> doubleFamilys = new List<string>();
        private List<string> maleNames = new List<string>();
        private List<string> femaleNames = new List<string>();
        private bool loaded;

        /// <summary>
        /// Reads the name file once, then calls callback.
        /// </summary>
        public void LoadRandomNameData(Action callback = null)
        {
            if (!loaded)
            {
                loaded = true;
                TextAsset asset = Resources.Load<TextAsset>(NAME_FILE);
                if (asset != null)
                {
                    foreach (string line in asset.text.Split('\n'))
                    {
                        string[] parts = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length < 2 || parts[0].StartsWith("#"))
                        {
                            continue;
                        }
                        List<string> list = parts[0] == "single" ? singleFamilys : parts[0] == "double" ? doubleFamilys : parts[0] == "male" ? maleNames : parts[0] == "female" ? femaleNames : null;
                        if (list != null)
                        {
                            for (int i = 1; i < parts.Length; i++)
                            {
                                list.Add(parts[i]);
                            }
                        }
                    }
                }
            }
            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>
        /// sex 2 gives a woman's given name, any other a man's. familyType 1 takes a one-character
        /// family name, 2 a two-character one, 0 either (in proportion to how many there are).
        /// </summary>
        public string getRandomName(int sex, int familyType)
        {
            LoadRandomNameData();
            List<string> familys = new List<string>();
            if (familyType != 2)
            {
                familys.AddRange(singleFamilys);
            }
            if (familyType != 1)
            {
                familys.AddRange(doubleFamilys);
            }
            List<string> names = sex == 2 ? femaleNames : maleNames;
            return Pick(familys) + Pick(names);
        }

        private static string Pick(List<string> list)
        {
            return list.Count > 0 ? list[UnityEngine.Random.Range(0, list.Count)] : string.Empty;
        }

        /// <summary>
        /// The name as it is sent: no spaces (also full-width ones) or line breaks at its ends.
        /// </summary>
        public string CheckName(string name)
        {
            if (name == null)
            {
                return string.Empty;
            }
            return name.Trim().Trim('\u3000');
        }
    }
}
