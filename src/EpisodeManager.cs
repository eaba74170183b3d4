/*
 * Tracks unlock progress in PlayerPrefs as one integer per episode, keyed by episodeNum plus the
 * episode index, holding how many levels of that episode are unlocked. Level ranges come from a
 * Sniper3dEpisodeInfo found in the scene on first need and then cached. Episode i covers the
 * overall levels above its LevelToUnlockEpisode, up to that value plus its number of level
 * entries. Purchase state lives in an in-memory isInAppRequired flag per episode, which
 * setEpisodeBought clears.
 */
using UnityEngine;

public class EpisodeManager : SingeltonBase<EpisodeManager>
{

    /// <summary>
    /// Episode used by getEscapeLevel and getCurrentLevel; it starts at 0 and changes only through
    /// SlectedEpisode or setUnlockLevel with its flag set.
    /// </summary>
    private int selectedEpisode;

    /// <summary>
    /// Filled lazily by FindObjectOfType in each method that reads episode data; with no
    /// Sniper3dEpisodeInfo in the scene, those reads throw.
    /// </summary>
    private Sniper3dEpisodeInfo EpisodeInfo;

    /// <summary>
    /// Prefix of every PlayerPrefs key, e.g. episode 2 reads "Episode_2"; changing it leaves saved
    /// progress under the old keys unread.
    /// </summary>
    public string episodeNum = "Episode_";
    
    //get method to know the number of levels unlocked in the episode
    public int getUnlockedLevelsInEpisode(int EpiNum)
    {
        return PlayerPrefs.GetInt(getEpisodeName(EpiNum), 0);
    }
    
    //unlock all levels method
    public void unlockAllLevels()
    {
        for (int i = 0; i < TotalEpisodes(); i++)
        {
            UnlockAllLevelsInEpisode(i);
        }
    }

    public void UnlockAllLevelsInEpisode(int EpiNum)// to unlock all levels of each episode
    {
        // Example: with LevelToUnlockEpisode 10 and 5 levels, max is 15 and 15 + 10 = 25 < 41, so
        // 16 is stored; with min 20 and 10 levels, max 30 gives 50, so 41 - 30 = 11 is stored.
        if (getMaxLevelofEpisode(EpiNum) + getMinLevelofEpisode(EpiNum) < 41)
        {
            PlayerPrefs.SetInt(getEpisodeName(EpiNum), getMaxLevelofEpisode(EpiNum) + 1);
        }
        else
        {
            int required = 41 - getMaxLevelofEpisode(EpiNum);
            PlayerPrefs.SetInt(getEpisodeName(EpiNum), required);
        }
    }
    
    //unlock episode method
    public void setUnlockLevel(int levelNum, bool setSelected_episode = false)
    {
        if (levelNum > 41)
        {
            levelNum = 41;
        }
        int Eponum = IdentifyEpisodeNum(levelNum);
        if (setSelected_episode)
        {
            selectedEpisode = Eponum;
        }
        // Converts the overall level to a count inside its episode, e.g. level 13 in an episode
        // starting at 10 gives 3; the check below only raises the stored count.
        int selectedLevel = levelNum - getMinLevelofEpisode(Eponum);
        if (getUnlockedLevelsInEpisode(Eponum) < selectedLevel)
        {
            PlayerPrefs.SetInt(getEpisodeName(Eponum), selectedLevel);
        }
    }
    //set inapp status
    public void InappPurchased(int EpNum)
    {
        GameModes storePanel = FindObjectOfType<GameModes>();
        if(storePanel != null)
        {
            storePanel.CompleteInAppProcess(EpNum);
        }
    }

    //Check is inapp episode
    public bool checkEpisodeIsInappEpisode(int EpNum)
    {
        if (EpisodeInfo == null) EpisodeInfo = FindObjectOfType<Sniper3dEpisodeInfo>();
        return EpisodeInfo._EpisodeData[EpNum].isInAppRequired;
    }

    public void setEpisodeBought(int EpiNum)
    {
        if (EpisodeInfo == null) EpisodeInfo = FindObjectOfType<Sniper3dEpisodeInfo>();
        // Only the in-memory episode data changes; this method writes nothing to PlayerPrefs.
        EpisodeInfo._EpisodeData[EpiNum].isInAppRequired = false;

    }

    public void UnlockEpisode(int EpiNum)
    {
        PlayerPrefs.SetInt(getEpisodeName(EpiNum), 1);
        setEpisodeBought(EpiNum);
    }


    

    //get overall unlocked level
    public int getOverAllUnlockedLevel(int EpiNum)
    {
        return getUnlockedLevelsInEpisode(EpiNum) + getMinLevelofEpisode(EpiNum);
    }
    //get instance value
    public int getEscapeLevel()
    {
        return getOverAllUnlockedLevel(selectedEpisode); 
    }

    
    //get episode current level
    public int getCurrentLevel(int selected_index)
    {
        if (EpisodeInfo == null) EpisodeInfo =  FindObjectOfType<Sniper3dEpisodeInfo>();

        // The episode comes from selectedEpisode, not an argument: index 2 in an episode starting
        // at 10 gives 12.
        return getMinLevelofEpisode(selectedEpisode) + (selected_index);

    }

    public void SlectedEpisode(int Epinum)
    {
        selectedEpisode = Epinum;
    }

   

    //get total Episodes
    public int TotalEpisodes()
    {
        if (EpisodeInfo == null) EpisodeInfo = FindObjectOfType<Sniper3dEpisodeInfo>();

       return EpisodeInfo._EpisodeData.Length;
    }
    
    private string getEpisodeName(int epiNum)
    {
        return episodeNum + epiNum.ToString();
    }
    
    private int getMinLevelofEpisode(int EpiNum)
    {
        if (EpisodeInfo == null) EpisodeInfo = FindObjectOfType<Sniper3dEpisodeInfo>();
        return EpisodeInfo._EpisodeData[EpiNum].LevelToUnlockEpisode;
    }

    public int getMaxLevelofEpisode(int EpiNum)
    {
        int MaxLevel = 0;
        if (EpisodeInfo == null) EpisodeInfo = FindObjectOfType<Sniper3dEpisodeInfo>();

        MaxLevel = EpisodeInfo._EpisodeData[EpiNum].LevelToUnlockEpisode;

        MaxLevel += EpisodeInfo._EpisodeData[EpiNum]._LevelData.Length;
       
        return MaxLevel;
    }

    private int IdentifyEpisodeNum(int Level) {
        for (int i = 0; i < TotalEpisodes(); i++) {
            // An episode's levels run from its min + 1 up to its max; a level in none falls back
            // to episode 0.
            if (Level>getMinLevelofEpisode(i) && Level<=getMaxLevelofEpisode(i)){
                return i;
            }
        }
        return 0;
    
    }

   
    
    //to know any of the inapp purchases are there
    private bool isInAppPurchased(int EpNum)
    {
        // Only indices 2 and 3 map to purchase flags in Constants; every other episode counts as
        // not purchased.
        if (EpNum == 2)
        {
           return Constants.episode3;
        }
        else if (EpNum == 3)
        {
            return Constants.episode4;
        }

        return false;
    }
    //to set up purchase status by looking in unlocked levels
    public void checkWhichEpisodeUnlocked() {
        for (int i = 0; i < SingeltonBase<EpisodeManager>.Instance.TotalEpisodes(); i++)
        {
                        // For a purchased in-app episode, existing progress is kept and only the
                        // flag is cleared; with no progress yet, UnlockEpisode stores 1 and clears
                        // it.
                        if(SingeltonBase<EpisodeManager>.Instance.checkEpisodeIsInappEpisode(i) && isInAppPurchased(i))
                        {
                            if (SingeltonBase<EpisodeManager>.Instance.getUnlockedLevelsInEpisode(i) > 0)
                            {
                                SingeltonBase<EpisodeManager>.Instance.setEpisodeBought(i);
                            }
                            else
                            {
                                SingeltonBase<EpisodeManager>.Instance.UnlockEpisode(i);
                            }
                        }
        }
    }
}
