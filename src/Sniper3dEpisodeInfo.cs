using System;
using UnityEngine;

/// <summary>
/// The scene's episode table: one entry an episode, with its levels.
/// </summary>
public class Sniper3dEpisodeInfo : MonoBehaviour
{
    public EpisodeData[] _EpisodeData;

    [Serializable]
    public class EpisodeData
    {
        public bool isInAppRequired;
        public int LevelToUnlockEpisode;
        public LevelInfo[] _LevelData;
    }
}
