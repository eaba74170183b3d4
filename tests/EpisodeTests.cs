/*
 * Check how EpisodeManager maps overall level numbers onto per-episode progress kept in
 * PlayerPrefs keys Episode_n, and how paid episodes get unlocked. The singleton is read after
 * Level.Build so each test uses that scene's instance.
 */
using UnityEngine;
using Xunit;

public class EpisodeTests : SceneTest
{
    // Four episodes of ten levels starting at 0, 10, 20 and 30; episodes 2 and 3 are paid.
    readonly EpisodeManager episodes;

    public EpisodeTests()
    {
        Level.Build();
        episodes = SingeltonBase<EpisodeManager>.Instance;
    }

    [Fact]
    public void ProgressIsStoredWithinTheLevelsEpisode()
    {
        // Level 20 is stored as the tenth level of episode 1, so Episode_1 becomes 10; overall
        // level 20 matches 1 × 10 + 10, and with episode 2 selected, its level 3 gives 2 × 10 + 3
        // = 23.
        episodes.setUnlockLevel(20, true);

        Assert.Equal(10, PlayerPrefs.GetInt("Episode_1"));
        Assert.Equal(0, episodes.getUnlockedLevelsInEpisode(0));
        Assert.Equal(20, episodes.getOverAllUnlockedLevel(1));
        Assert.Equal(20, episodes.getEscapeLevel());
        episodes.SlectedEpisode(2);
        Assert.Equal(23, episodes.getCurrentLevel(3));
        Assert.Equal(4, episodes.TotalEpisodes());
        Assert.Equal(30, episodes.getMaxLevelofEpisode(2));

        // Unlocking all gives episode 0 the value 11, one past its ten levels, and the last
        // episode 1.
        episodes.unlockAllLevels();
        Assert.Equal(11, episodes.getUnlockedLevelsInEpisode(0));
        Assert.Equal(1, episodes.getUnlockedLevelsInEpisode(3));
    }

    [Fact]
    public void EpisodeBoundsRaiseOnlyAndClamp()
    {
        // Level 10 is the last of episode 0 while 11 opens episode 1 at 1; a lower level later
        // never lowers a stored value, and level 50, beyond all forty levels, reports 41 overall.
        episodes.setUnlockLevel(10);
        episodes.setUnlockLevel(11);
        Assert.Equal(10, episodes.getUnlockedLevelsInEpisode(0));
        Assert.Equal(1, episodes.getUnlockedLevelsInEpisode(1));

        episodes.setUnlockLevel(20);
        episodes.setUnlockLevel(15);
        Assert.Equal(10, episodes.getUnlockedLevelsInEpisode(1));

        episodes.setUnlockLevel(50);
        Assert.Equal(41, episodes.getOverAllUnlockedLevel(0));
    }

    [Fact]
    public void PaidEpisodesOpenOnlyThroughThePurchase()
    {
        Constants.episode3 = Constants.episode4 = false;
        episodes.checkWhichEpisodeUnlocked();
        Assert.False(episodes.checkEpisodeIsInappEpisode(1));
        Assert.True(episodes.checkEpisodeIsInappEpisode(2) && episodes.checkEpisodeIsInappEpisode(3));
        Assert.Equal(0, episodes.getUnlockedLevelsInEpisode(2));

        // Without a GameModes object in the scene the purchase leaves the episode paid; with one
        // present it opens with one level.
        episodes.InappPurchased(2);
        Assert.True(episodes.checkEpisodeIsInappEpisode(2));

        Level.Make("store").AddComponent<GameModes>();
        episodes.InappPurchased(2);
        Assert.False(episodes.checkEpisodeIsInappEpisode(2));
        Assert.Equal(1, episodes.getUnlockedLevelsInEpisode(2));
    }

    [Fact]
    public void ABoughtEpisodeKeepsItsProgress()
    {
        PlayerPrefs.SetInt("Episode_3", 5);
        Constants.episode3 = Constants.episode4 = true;
        // The flags are static, so finally puts them back even when the call throws.
        try
        {
            episodes.checkWhichEpisodeUnlocked();
        }
        finally
        {
            Constants.episode3 = Constants.episode4 = false;
        }

        Assert.False(episodes.checkEpisodeIsInappEpisode(3));
        Assert.Equal(5, episodes.getUnlockedLevelsInEpisode(3));
        Assert.Equal(1, episodes.getUnlockedLevelsInEpisode(2));
    }
}
