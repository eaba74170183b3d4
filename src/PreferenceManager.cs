using UnityEngine;

/// <summary>
/// Saved player settings, kept in PlayerPrefs.
/// </summary>
public static class PreferenceManager
{
    public static int GetPlayerClimbLadder()
    {
        return PlayerPrefs.GetInt("PlayerClimbLadder", 0);
    }

    public static int GetPandaTutorial()
    {
        return PlayerPrefs.GetInt("PandaTutorial", 0);
    }

    // Marks the panda tutorial as seen.
    public static void SetPandaTutorial()
    {
        PlayerPrefs.SetInt("PandaTutorial", 1);
    }

    public static int getWeaponEquipped()
    {
        return PlayerPrefs.GetInt("WeaponEquipped", 0);
    }
}
