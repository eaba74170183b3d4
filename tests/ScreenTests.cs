/*
 * Checks three screen behaviours by building objects with Level.Make, wiring their fields, then
 * advancing the scene with Host.Play and asserting on text, positions, active state and animator
 * values. The base constructor resets the scene before each test, so objects from one test never
 * carry into the next.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : SceneTest
{
    [Fact]
    public void StoryIsTypedThenTheBoatSceneShows()
    {
        var story = Level.Make("story");
        story.AddComponent<TextMesh>().text = "Run!";
        story.AddComponent<AudioSource>();
        var printing = story.AddComponent<LetterByLetterPrinting>();
        printing.boatScene = Level.Make("boat");
        printing.boatScene.SetActive(false);
        printing.prisoneScene = Level.Make("prison");
        printing.SoundToActive = Level.Make("sound");
        var sound = printing.SoundToActive.AddComponent<AudioSource>();

        // Play calls add up: after 1 the first letter shows, after 4 two letters, and after 7 the
        // whole four-character text.
        Host.Play(1);
        Assert.Equal("R", story.GetComponent<TextMesh>().text);
        Host.Play(3);
        Assert.Equal("Ru", story.GetComponent<TextMesh>().text);
        Host.Play(3);
        Assert.Equal("Run!", story.GetComponent<TextMesh>().text);
        // At 107 the boat scene and its sound are still off; by 109 both are on and the prison
        // scene is inactive.
        Host.Play(100);
        Assert.False(printing.boatScene.activeSelf || sound.isPlaying);
        Host.Play(2);
        Assert.True(printing.boatScene.activeSelf && sound.isPlaying);
        Assert.False(printing.prisoneScene.activeSelf);
    }

    [Fact]
    public void UnlockDialogSlidesAway()
    {
        var dialog = Level.Make("dialog");
        var unlock = Level.Make("levelUnlock").AddComponent<LevelUnlock>();
        unlock.unlockDialog = dialog;
        unlock.onContinuedPressed();
        // A range is used because at 7 the dialog is mid-slide; by 13 it rests at -1000, compared
        // to one decimal place.
        Host.Play(7);
        Assert.InRange(dialog.transform.localPosition.x, -600, -500);
        Host.Play(6);
        Assert.Equal(-1000, dialog.transform.localPosition.x, 1);
    }

    [Fact]
    public void IdleVarietyPicksATranslateTwoSecondsAfterStart()
    {
        var idle = Level.Make("stickman").AddComponent<DifferentIdleAnim>();
        idle.anim = idle.gameObject.AddComponent<Animator>();
        // Presetting -1 shows that nothing changes the value through 99; only after 101 in total
        // is it one of 0, 1 or 2.
        idle.anim.SetFloat("Translate", -1);
        Host.Play(99);
        Assert.Equal(-1, idle.anim.GetFloat("Translate"));
        Host.Play(2);
        Assert.Contains(idle.anim.GetFloat("Translate"), new float[] { 0, 1, 2 });
    }
}
