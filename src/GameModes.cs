using UnityEngine;

/// <summary>
/// The store panel: a finished purchase opens the bought episode.
/// </summary>
public class GameModes : MonoBehaviour
{
    public void CompleteInAppProcess(int EpNum)
    {
        SingeltonBase<EpisodeManager>.Instance.UnlockEpisode(EpNum);
    }
}
