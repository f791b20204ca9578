using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of JOBS.md, played through the host's scene and commands.
/// </summary>
public class JobTests
{
    [Fact]
    public void Job03_PlayWithTutorialWaitsForLoadingThenStartsTheTutorialRun()
    {
        Play.Start();
        Play.Do("send MainMenu PlayGameClicked");
        Assert.Equal(MenuStates.MainMenu, MenuManager.Instance.currentMenuState);
        Assert.True(Play.Active("AdditiveLoadingObject"));

        Play.Do("wait 2");

        Assert.Equal(MenuStates.HUD, MenuManager.Instance.currentMenuState);
        Assert.Equal("playingTutorial", GameManager.Instance.currentState.Name);
        Assert.Equal("LessonJump", SegmentsGenerator.Instance.SegmentCategories[0].Name);
        Assert.False(Play.Active("AdditiveLoadingObject"));
    }
}
