/*
 * Plays the level scene through the Play helper and checks what its scripts do: the starting
 * character and camera, the opening dialogue, walking, picking up and using items, hunger and
 * death. Each test loads the scene with Play.Load or Play.Level. It then feeds Play.Run steps such
 * as "wait 0.7", "hold D 0.5" or "press Q", each named by an input and a duration, and asserts on
 * the state left behind. Positions, hunger values and timings are the scene's own numbers, so
 * moving things in the level or retuning the scripts shows up here.
 */
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void FirstCharacterBecomesThePlayer()
    {
        Play.Load(Scenes.Level);
        Assert.Equal("Alice", Play.Player.name);
        // The other characters queue in order behind the first, Bob then Cleo; the death test
        // relies on Bob taking over next.
        Assert.Equal(new[] { "Bob", "Cleo" }, CharacterManagerScript.GetNextCharacters().Select(c => c.name));
        Assert.Equal(1, Play.Player.GetComponent<Rigidbody2D>().mass);
        Assert.Same(Play.Player.transform, Play.Of<CinemachineVirtualCamera>("Camera").Follow);
        Assert.Equal(10, Play.Hunger);
    }

    [Fact]
    public void DialogueTypesEachLineLocksInputAndEndsOnClicks()
    {
        Play.Load(Scenes.Level);
        Assert.Equal("SKIP", Scenes.Find("Interact Icon").GetComponentInChildren<TMP_Text>().text);
        // While the opening dialogue runs, holding D for half a second must not move the player,
        // who stays at x 0 because input is locked.
        Play.Run("wait 0.7", "hold D 0.5");
        Assert.True(Play.Controller.disable_input);
        Assert.Equal(0, Play.Player.transform.position.x);
        // Exactly one bubble holds text at a time. Comparing it again a second later checks that
        // the line is typed out bit by bit rather than shown whole.
        var typing = Play.Bubbles.Single(b => b != "");
        Play.Run("wait 1");
        var line = Play.Bubbles.Single(b => b != "");
        Assert.StartsWith(typing, line);
        Assert.True(line.Length > typing.Length);

        // Turning the player to face left must not mirror the speech text: the text's own x scale
        // counters the parent's, so the product stays 1.
        Play.Player.transform.localScale = new Vector3(-1, 1, 1);
        Play.Run("press Mouse0", "wait 1");
        Assert.NotEqual(line, Play.Bubbles.Single(b => b != ""));
        Assert.Equal(1, Play.Player.GetComponentInChildren<EntityDialogue>().entityText.transform.localScale.x * Play.Player.transform.localScale.x);

        // Once the remaining lines are clicked through, every bubble is empty, input is unlocked
        // and the interact icon shows no hint.
        Play.Run("press E", "wait 1", "press Q", "wait 1");
        Assert.All(Play.Bubbles, b => Assert.Equal("", b));
        Assert.False(Play.Controller.disable_input);
        Assert.Null(Play.Hint("Interact Icon"));
    }

    [Fact]
    public void PlayerWalksSprintsFacesTheWayAndComesToRest()
    {
        Play.Level();
        Play.Run("hold D 1");
        Assert.Equal("Walk", Play.State);
        Assert.True(Play.Player.transform.localScale.x > 0);
        // Walking settles at 2.5 to 3 units a second to the right. Facing is read from the sign of
        // localScale.x.
        Assert.InRange(Play.Player.GetComponent<Rigidbody2D>().velocity.x, 2.5f, 3f);
        Play.Run("hold A+LeftShift 1");
        Assert.Equal("Sprint", Play.State);
        Assert.True(Play.Player.transform.localScale.x < 0);
        // A with LeftShift sprints left at 5 to 6 units a second and turns the scale negative.
        Assert.InRange(Play.Player.GetComponent<Rigidbody2D>().velocity.x, -6f, -5f);
        // A second with no keys lets the body come to a stop, so x must not change over the next
        // half second.
        Play.Run("wait 1");
        var rest = Play.Player.transform.position;
        Play.Run("wait 0.5");
        Assert.Equal("Idle", Play.State);
        Assert.Equal(rest.x, Play.Player.transform.position.x);
    }

    [Fact]
    public void QPicksUpFloatsAndDropsItems()
    {
        Play.Level();
        Play.Stand("Knife");
        Assert.Equal("Knife", Play.Hint("Equip Icon"));
        Play.Run("press Q", "wait 0.1");
        // While the knife is held, it floats two units above the player at alpha 0.7 with its
        // collider off and its sound playing.
        var knife = Scenes.Find("Knife");
        Assert.Equal("Knife", Play.Hands.mEquipped.GetName());
        Assert.Equal("knife held", knife.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0.7f, knife.GetComponent<SpriteRenderer>().color.a);
        Assert.False(knife.GetComponent<BoxCollider2D>().enabled);
        Assert.True(knife.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(Play.Player.transform.position.y + 2, knife.transform.position.y);
        Assert.True(Play.Hands.HasMelee());
        Assert.False(Play.Hands.HasJavelin());

        // A second Q drops it at the player's height and puts the ground sprite back.
        Play.Run("press Q", "wait 0.1");
        Assert.Null(Play.Hands.mEquipped);
        Assert.Equal(Play.Player.transform.position.y, knife.transform.position.y);
        Assert.Equal("knife", knife.GetComponent<SpriteRenderer>().sprite.name);

        Play.Run("press Q");
        Play.Stand("Spear");
        // After the extra press, taking the spear leaves the knife at x 6 with its collider on
        // again.
        Play.Run("press Q", "wait 0.1");
        Assert.True(Play.Hands.HasJavelin());
        Assert.Equal(6, knife.transform.position.x);
        Assert.True(knife.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void EAppliesEffectsAndFiresEvents()
    {
        Play.Level();
        // Hunger starts at 10, so the apple raises it from 5 to 8. The apple is gone after one
        // short wait.
        Play.ChangeHunger(-5);
        Play.Stand("Apple");
        Assert.Equal("Apple", Play.Hint("Interact Icon"));
        Play.Run("press E", "wait 0.02");
        Assert.Equal(8, Play.Hunger);
        Assert.Null(Scenes.Find("Apple"));

        Play.Stand("Paint");
        Play.Run("press E");
        Assert.Equal(new Color(1, 0, 0, 1), Play.Player.GetComponent<SpriteRenderer>().color);

        Play.Stand("Sheep");
        Play.Run("press E");
        // Using the sheep spawns a hearts clone at (9, 4, 0) and plays the sheep's own sound.
        Assert.Equal(new Vector3(9, 4, 0), Scenes.Find("Hearts(Clone)").transform.position);
        Assert.True(Play.Of<AudioSource>("Sheep").isPlaying);

        Play.Stand("Bush");
        Play.Run("press E");
        Assert.Null(Scenes.Find("Bush"));

        Play.Stand("Sapling");
        Play.Run("press E");
        Assert.Null(Scenes.Find("Sapling"));
        Assert.Equal(new Vector3(15, 4, 0), Scenes.Find("Blossom(Clone)").transform.position);

        Play.Stand("Lookout Tree");
        var camera = Play.Of<CinemachineVirtualCamera>("Camera");
        // The lookout tree widens the camera to orthographic size 10, and it returns to 5 after
        // another 1.5 seconds.
        Play.Run("press E", "wait 1", "press E");
        Assert.Equal(10, camera.m_Lens.OrthographicSize);
        Play.Run("wait 1.5");
        Assert.Equal(5, camera.m_Lens.OrthographicSize);
    }

    [Theory]
    [InlineData("Cliff", null, "Die")]
    [InlineData("Berries", "Alice ate the wrong berries", "Die")]
    [InlineData("Mushroom", "Alice was poisoned by a mushroom", "Die")]
    public void DeadlyThingsKillThePlayer(string thing, string message, string state)
    {
        Play.Level();
        Play.Stand(thing);
        Play.Run("press E");
        // The cliff gives no death message, so AssertDead gets null for it.
        Play.AssertDead(message, state);
    }

    [Fact]
    public void WalkingIntoATouchPickupTakesIt()
    {
        Play.Level();
        Play.ChangeHunger(-5);
        Play.Stand("Honey");
        // Honey is taken as soon as the player stands on it: hunger goes from 5 to 7 before any
        // wait, and the object is removed after 0.02 s.
        Assert.Equal(7, Play.Hunger);
        Play.Run("wait 0.02");
        Assert.Null(Scenes.Find("Honey"));
    }

    [Fact]
    public void HungerDrainsAndTheBarShowsIt()
    {
        Play.Load(Scenes.Level);
        Play.Run("wait 3.1");
        // 3.1 seconds of play drains one point from 10, and the bar stays green at 9.
        Assert.Equal(9, Play.Hunger);
        Assert.Equal("green", Play.BarSprite);
    }

    [Fact]
    public void DeathLeavesATombAndTheNextCharacterTakesOver()
    {
        Play.Level();
        var alice = Play.Player;
        var sounds = Scenes.Find("Game Manager").GetComponentsInChildren<AudioSource>(true);
        Play.ChangeHunger(-6);
        Play.Stand("Berries");
        Play.Run("press E", "wait 0.02");
        // On death the second Game Manager sound stops and the first starts. Passing true also
        // collects sources on inactive children, so the indexes stay fixed.
        Assert.False(sounds[1].isPlaying);
        Assert.True(sounds[0].isPlaying);
        Assert.Null(Play.Hint("Interact Icon"));
        var deathScreen = Play.Of<CanvasRenderer>("Death Image");
        // Timeline after death: the death screen is over half opaque by 2.5 s, the player still
        // exists at 5.9 s and is destroyed by 6.1 s, when a destroyed object tests false.
        Play.Run("wait 2.5");
        Assert.True(deathScreen.GetColor().a > 0.5f);
        Play.Run("wait 3.4");
        Assert.True(alice);
        Play.Run("wait 0.2");
        Assert.False(alice);
        // The tomb carries the death message as its epitaph. Bob then takes over with full hunger,
        // the camera follows him and the second sound plays again.
        var tomb = Scenes.Find("Tomb(Clone)");
        Assert.Equal(new Vector3(24, 4, 0), tomb.transform.position);
        var epitaph = tomb.GetComponentInChildren<TMP_Text>();
        Assert.Equal("Alice ate the wrong berries", epitaph.text);
        Assert.Equal("Bob", Play.Player.name);
        Assert.Same(Play.Player.transform, Play.Of<CinemachineVirtualCamera>("Camera").Follow);
        Assert.Equal(10, Play.Hunger);
        Assert.True(sounds[1].isPlaying);

        // Standing at the tomb for 0.5 s shows the epitaph at alpha 0.2 to 0.3 and the death
        // screen faded out. Walking away to the origin fades the epitaph to 0.05 to 0.15 within
        // 0.3 s.
        Play.Stand("Tomb(Clone)");
        Play.Run("wait 0.5");
        Assert.InRange(epitaph.color.a, 0.2f, 0.3f);
        Assert.True(deathScreen.GetColor().a <= 0);
        Play.StandAt(new Vector3(0, 0, 0));
        Play.Run("wait 0.3");
        Assert.InRange(epitaph.color.a, 0.05f, 0.15f);
    }
}
