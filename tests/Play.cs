using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes the way the host does.</summary>
static class Play
{
    public static void Load(int scene)
    {
        Random.InitState(3);
        Host.quit = false;
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Run("wait 0.02");
    }

    /// <summary>Loads the level and clicks its opening dialogue through.</summary>
    public static void Level()
    {
        Load(Scenes.Level);
        Run("wait 0.6");
        while (Player.GetComponent<PlayerController>().disable_input)
            Run("wait 0.2", "press Mouse0");
    }

    public static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Assert.True(Host.Run(command), command);
    }

    public static GameObject Player => CharacterManagerScript.GetCurrentCharacter();
    public static PlayerController Controller => Player.GetComponent<PlayerController>();
    public static PlayerEquipAndInteract Hands => Player.GetComponent<PlayerEquipAndInteract>();
    public static string State => Player.GetComponent<Animator>().currentState;
    public static T Of<T>(string name) => Scenes.Find(name).GetComponent<T>();

    /// <summary>Puts the player on the named thing for a frame.</summary>
    public static void Stand(string name) => StandAt(Scenes.Find(name).transform.position);

    public static void StandAt(Vector3 position)
    {
        Player.transform.position = position;
        Run("wait 0.02");
    }

    public static int Hunger => Scenes.Find("Bar Fields").GetComponentsInChildren<Image>(false).Length;
    public static void ChangeHunger(int change) => Object.FindObjectOfType<HealthBar>().ChangeHungerBy(change);
    public static string BarSprite => Scenes.Find("Field 1").GetComponent<Image>().sprite.name;

    /// <summary>The hint's text, or null while it is hidden.</summary>
    public static string Hint(string icon) => Of<CanvasRenderer>(icon).GetColor().a > 0 ? Scenes.Find(icon).GetComponentInChildren<TMP_Text>().text : null;

    public static void AssertDead(string message, string state)
    {
        Assert.False(Controller.IsAlive());
        Assert.Equal(message, Controller.GetDeathMessage());
        Assert.Equal(state, State);
    }

    public static string[] Bubbles => Engine.Objects.Select(o => o.GetComponent<EntityDialogue>()).Where(d => d != null).Select(d => d.entityText.text).ToArray();
}
