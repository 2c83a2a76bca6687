using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
    public RuleTests()
    {
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void LevelIdsAndUnlocksComeFromTheNumberAtTheEndOfTheSceneName()
    {
        Assert.Equal(12, Prefs.GetLevelID("Level12"));
        Assert.Equal(0, Prefs.GetLevelID("WorldPicker"));
        Assert.True(Prefs.IsLevelUnlocked("Level1"));
        Assert.False(Prefs.IsLevelUnlocked("Level2"));
        Prefs.LastUnlockedLevel = 2;
        Assert.True(Prefs.IsLevelUnlocked("Level2"));
    }
}
