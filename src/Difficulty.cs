/*
 * Holds the three difficulty presets and the player's chosen level, saved in PlayerPrefs. Get
 * builds the preset list on first use in Easy, Normal, Hard order, so levelNum 0, 1 and 2 select
 * them, and returns the entry for the current levelNum.
 */
using System.Collections.Generic;
using UnityEngine;

public class Difficulty
{
    public class Easy : DifficultyLevel
    {
        public Easy()
        {
            motherSpd = 0.75f;
            enteranceDelay = 4.5f;
        }
    }

    public class Normal : DifficultyLevel
    {
        public Normal()
        {
            motherSpd = 1f;
            enteranceDelay = 3f;
        }
    }

    public class Hard : DifficultyLevel
    {
        public Hard()
        {
            motherSpd = 1.5f;
            enteranceDelay = 1.5f;
        }
    }

    public static List<DifficultyLevel> levelsList = null;

    /// <summary>
    /// -1 means not yet read; the getter loads it once from PlayerPrefs, defaulting to 1 (Normal)
    /// when nothing is saved.
    /// </summary>
    private static int _levelNum = -1;
    
    public static DifficultyLevel Get()
    {
        if (levelsList == null) 
        {
            levelsList = new List<DifficultyLevel>();
            levelsList.Add(new Easy());
            levelsList.Add(new Normal());
            levelsList.Add(new Hard());
        }
        return levelsList[levelNum];
    }

    public static int levelNum
    {
        get
        {
            if (_levelNum == -1)
            {
                _levelNum = PlayerPrefs.GetInt("diffLvlNum", 1);
            }
            return _levelNum;
        }
        // Writes straight through to PlayerPrefs so the choice outlives the session.
        set {
            _levelNum = value;
            PlayerPrefs.SetInt("diffLvlNum", _levelNum);
        }
    }
}
