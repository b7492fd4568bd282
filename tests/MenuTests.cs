/*
 * Tests the main menu scene by loading it with Play.Load and then driving clicks, hovers, leaves
 * and waits as text commands through Play.Run. After each command the tests read the menu
 * character's animator state, facing (sign of its x scale) and position, the camera's tracked
 * offset, button sprites, the quit flag and the active scene.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Both properties look the object up by name on each read, so they always reflect the
    /// currently loaded scene.
    /// </summary>
    private static MenuPlayer Walker => Play.Of<MenuPlayer>("Menu Character");
    private static Vector3 Offset => Play.Of<Cinemachine.CinemachineFramingTransposer>("Menu Camera").m_TrackedObjectOffset;

    [Fact]
    public void MenuCharacterWalksToEachScreenAndTheCameraFramesIt()
    {
        Play.Load(Scenes.Menu);
        Play.Run("click Settings");
        Assert.Equal("Walk", Walker.GetComponent<Animator>().currentState);
        // Moving left toward Settings shows as a negative x scale; once it arrives at x ≈ −6 the
        // scale must be positive again.
        Assert.True(Walker.transform.localScale.x < 0);
        Assert.Equal(-6, Offset.x);
        Play.Run("wait 2");
        Assert.Equal("Idle", Walker.GetComponent<Animator>().currentState);
        Assert.True(Walker.transform.localScale.x > 0);
        Assert.InRange(Walker.transform.position.x, -6.3f, -5.7f);

        Play.Run("click Back");
        // Returning uses Sprint rather than Walk and has to reach x ≈ 0 within 0.7 s.
        Assert.Equal("Sprint", Walker.GetComponent<Animator>().currentState);
        Assert.Equal(0, Offset.x);
        Play.Run("wait 0.7");
        Assert.InRange(Walker.transform.position.x, -0.3f, 0.3f);

        Play.Run("click Credits", "wait 2");
        Assert.Equal(6, Offset.x);
        Assert.InRange(Walker.transform.position.x, 5.7f, 6.3f);
    }

    [Fact]
    public void PlayLoadsTheLevelAndExitQuits()
    {
        Play.Load(Scenes.Menu);
        Play.Run("click Exit");
        // Exit only sets Host.quit, so the same run can still click Play afterwards.
        Assert.True(Host.quit);
        Play.Run("click Play");
        Assert.Equal(Scenes.Level, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Scenes.Find("Game Manager"));
    }

    [Fact]
    public void HoverShowsTheHoverSpriteAndLeavingRestoresIt()
    {
        Play.Load(Scenes.Menu);
        Play.Run("hover Play");
        Assert.Equal("play hover", Play.Of<Image>("Play").sprite.name);
        Play.Run("leave Play");
        Assert.Equal("play", Play.Of<Image>("Play").sprite.name);
    }

    [Fact]
    public void CreditsListEveryPersonAfterTheHeader()
    {
        Play.Load(Scenes.Menu);
        // TrimEnd removes a trailing newline so Split yields no empty last entry.
        var lines = Play.Of<TextMeshProUGUI>("Credits Text").text.TrimEnd('\n').Split('\n');
        Assert.Equal("Made by:", lines[0]);
        // Names are sorted before comparing, so their on-screen order is not checked.
        Assert.Equal(new[] { "Ada : Code", "Ben : Art", "Cy : Sound", "Di : Design" }, lines.Skip(1).OrderBy(l => l));
    }
}
