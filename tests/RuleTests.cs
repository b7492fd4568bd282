/*
 * Checks level rules: hunger clamping, bar colours and starvation, the dialogue line cursor,
 * overlapping equipment pickups, touch pickups and the character succession that ends in a level
 * reload. Most tests begin with Play.Level, which reloads the level and clicks through its opening
 * dialogue.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RuleTests
{
    [Fact]
    public void HungerIsClampedColouredByItsBordersAndStarvationKills()
    {
        Play.Level();
        // Trace: +20 clamps at 10 fields; −4 leaves 6, still green; −1 gives 5, yellow; −3 gives
        // 2, red; −5 would go below zero and kills by starvation.
        Play.ChangeHunger(20);
        Assert.Equal(10, Play.Hunger);
        Play.ChangeHunger(-4);
        Assert.Equal("green", Play.BarSprite);
        Play.ChangeHunger(-1);
        Assert.Equal("yellow", Play.BarSprite);
        Play.ChangeHunger(-3);
        Assert.Equal("red", Play.BarSprite);
        Assert.Equal(2, Play.Hunger);
        Play.ChangeHunger(-5);
        Play.AssertDead("Alice starved to death", "Die");
        Assert.False(Object.FindObjectOfType<HealthBar>().HungerOut());
    }

    [Fact]
    public void DialogueLinesRunOutAtTheEndAndAtOnceWhenEmpty()
    {
        // Built without any scene and with no entries set, so the first TryGetLine must fail and
        // give null.
        var dialogue = ScriptableObject.CreateInstance<PlayerDialogue>();
        Assert.False(dialogue.TryGetLine(out var none));
        Assert.Null(none);
        dialogue.entries = new[] { new PlayerDialogue.DialogueLine { text = "Hi" } };
        Assert.True(dialogue.TryGetLine(out var line));
        Assert.Equal("Hi", line.text);
        // With one entry the cursor is past the end after a single read, and ResetIndex rewinds
        // it.
        Assert.False(dialogue.TryGetLine(out _));
        dialogue.ResetIndex();
        Assert.True(dialogue.TryGetLine(out _));
    }

    [Fact]
    public void LeavingAnOlderOverlapKeepsTheNewerAndEmptyHandsDoNothing()
    {
        Play.Level();
        Play.Run("press Q", "press E", "wait 0.02");
        Assert.Null(Play.Hands.mEquipped);
        Assert.True(Play.Controller.IsAlive());

        // The spear sits at x 3.8, so the steps 3.4 and then 4.3 enter the spear's overlap after
        // the knife's and then leave the knife, which must leave the spear as the candidate.
        Scenes.Find("Spear").transform.position = new Vector3(3.8f, 0, 0);
        Play.Stand("Knife");
        Play.StandAt(new Vector3(3.4f, 0, 0));
        Play.StandAt(new Vector3(4.3f, 0, 0));
        Assert.Equal("Spear", Play.Hands.mColidedEquip.GetName());
        Assert.Equal("Spear", Play.Hint("Equip Icon"));
    }

    [Fact]
    public void TouchPickupIgnoresOthersAndAUsedUpThingIsGone()
    {
        Play.Level();
        // The wolf stands on the honey for 0.1 s, yet the honey stays, so touch pickup reacts to
        // the player only.
        Scenes.Find("Wolf").transform.position = Scenes.Find("Honey").transform.position;
        Play.Run("wait 0.1");
        Assert.NotNull(Scenes.Find("Honey"));

        Play.ChangeHunger(-6);
        Play.Stand("Apple");
        // The second E finds the apple used up: hunger rises only once and the interact hint is
        // hidden.
        Play.Run("press E", "wait 0.02", "press E", "wait 0.02");
        Assert.Equal(7, Play.Hunger);
        Assert.Null(Play.Hint("Interact Icon"));
    }

    [Fact]
    public void LevelReloadsTenSecondsAfterTheLastCharacterDies()
    {
        Play.Level();
        var first = Play.Player;
        // Each of the three characters dies at the cliff, and 6.1 s is enough for the next one to
        // take over.
        for (int i = 0; i < 3; i++)
        {
            Play.Stand("Cliff");
            Play.Run("press E", "wait 6.1");
        }
        Assert.Equal("Cleo", Play.Player.name);
        // Timing after the last death: 6.1 + 3.8 = 9.9 s is still before the reload, while 10.2 s
        // is after it.
        Play.Run("wait 3.8");
        Assert.Equal("Cleo", Play.Player.name);
        Assert.Equal(Scenes.Level, SceneManager.GetActiveScene().buildIndex);
        Play.Run("wait 0.3");
        // A destroyed Unity object converts to false, so this shows the old character is gone.
        Assert.False(first);
        Assert.Equal("Alice", Play.Player.name);
        Assert.Equal(2, CharacterManagerScript.GetNextCharacters().Count);
    }
}
