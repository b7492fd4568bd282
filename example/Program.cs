// The start: a console host doing what Unity would do for the game. It loads the menu, runs frames of
// 0.02 s, feeds the keys and clicks typed on standard input and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public const float FrameTime = 0.02f;
    public const string Usage = "commands: hold KEY[+KEY...] SECONDS | press KEY | wait SECONDS | click NAME | hover NAME | leave NAME";
    public static bool quit;
    private static HashSet<GameObject> mShown = new HashSet<GameObject>();

    static Host() => Application.quitting += () => quit = true;

    public static void Main()
    {
        SceneManager.sceneLoaded += scene => Console.WriteLine(Layout());
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Menu);
        Engine.Step(FrameTime);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line) ? View() : Usage);
    }

    /// <summary>Runs one command; false, with nothing changed, when it can't be read.</summary>
    public static bool Run(string line)
    {
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        var argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words.FirstOrDefault())
        {
            case "hold":
                var parts = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                return parts.Length == 2 && Keys(parts[0], out var keys) && Seconds(parts[1], out var time) && Frames(keys, time);
            case "press":
                return Keys(argument, out var key) && key.Length == 1 && Frames(key, FrameTime);
            case "wait":
                return Seconds(argument, out var wait) && Frames(new KeyCode[0], wait);
            case "click":
            case "hover":
            case "leave":
                var button = Engine.Objects.FirstOrDefault(o => o.name == argument && o.GetComponent<Button>() != null);
                if (button == null)
                    return false;
                if (words[0] == "click")
                    button.GetComponent<Button>().onClick.Invoke();
                else if (words[0] == "hover")
                    button.GetComponent<IPointerEnterHandler>()?.OnPointerEnter(new PointerEventData());
                else
                    button.GetComponent<IPointerExitHandler>()?.OnPointerExit(new PointerEventData());
                return Frames(new KeyCode[0], FrameTime);
        }
        return false;
    }

    private static bool Keys(string text, out KeyCode[] keys)
    {
        var names = text.Split('+');
        keys = names.Select(n => Enum.TryParse<KeyCode>(n, true, out var k) && k != KeyCode.None ? k : KeyCode.None).ToArray();
        return text.Length > 0 && !keys.Contains(KeyCode.None);
    }

    private static bool Seconds(string text, out float seconds) =>
        float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0;

    /// <summary>Holds the keys for that much game time, then lets them go.</summary>
    private static bool Frames(KeyCode[] keys, float seconds)
    {
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / FrameTime)) && !quit; i++)
        {
            Input.SetKeys(keys);
            Engine.Step(FrameTime);
        }
        Input.SetKeys(new KeyCode[0]);
        return true;
    }

    private static string Layout()
    {
        mShown = new HashSet<GameObject>(Engine.Objects);
        var roots = Engine.Objects.Where(o => o.transform.parent == null && o.activeSelf);
        return $"== scene {SceneManager.GetActiveScene().buildIndex} loaded; objects:\n"
            + string.Join("\n", roots.Select(o => $"  {o.name} at {(Vector2)o.transform.position}")) + "\n" + View();
    }

    /// <summary>What the screen would show, read from the objects' state.</summary>
    public static string View()
    {
        var lines = new List<string> { $"-- t = {Time.realtimeSinceStartup:F2} s" };
        if (SceneManager.GetActiveScene().buildIndex == Scenes.Menu)
        {
            var menu = Scenes.Find("Menu Character");
            lines.Add($"menu character at {(Vector2)menu.transform.position}, {menu.GetComponent<Animator>().currentState}, {(menu.transform.localScale.x < 0 ? "flipped" : "not flipped")}; camera offset {Scenes.Find("Menu Camera").GetComponent<CinemachineFramingTransposer>().m_TrackedObjectOffset}");
            lines.Add("buttons: " + string.Join(", ", Engine.Objects.Select(o => o.GetComponent<Button>()).Where(b => b != null).Select(b => $"{b.gameObject.name} [{b.image.sprite}]")));
            lines.Add("credits: " + Scenes.Find("Credits Text").GetComponent<TextMeshProUGUI>().text.TrimEnd().Replace("\n", " / "));
        }
        else
        {
            var player = CharacterManagerScript.GetCurrentCharacter();
            if (player == null)
                return string.Join("\n", lines);
            var controller = player.GetComponent<PlayerController>();
            var facingRight = player.transform.localScale.x > 0 == (controller.sprite_orientation == AliveObjectController.SpriteOrientation.RIGHT);
            lines.Add($"player {player.name} at {(Vector2)player.transform.position}, facing {(facingRight ? "right" : "left")}, {player.GetComponent<Animator>().currentState}, colour {player.GetComponent<SpriteRenderer>().color}{(controller.IsAlive() ? "" : ", dead: " + controller.GetDeathMessage())}");
            var fields = Scenes.Find("Bar Fields").GetComponentsInChildren<Image>(false);
            lines.Add($"hunger {fields.Length} [{fields.FirstOrDefault()?.sprite}]; held: {player.GetComponent<PlayerEquipAndInteract>().mEquipped?.GetName() ?? "nothing"}");
            lines.Add($"hints: equip {Hint("Equip Icon")}, interact {Hint("Interact Icon")}");
            var speech = Engine.Objects.Select(o => o.GetComponent<EntityDialogue>()).Where(d => d != null && d.entityText.text != "");
            lines.Add("speech: " + string.Join(", ", speech.Select(d => $"{d.player.name} \"{d.entityText.text}\"").DefaultIfEmpty("none")));
            var camera = Scenes.Find("Camera").GetComponent<CinemachineVirtualCamera>();
            lines.Add($"camera follows {camera.Follow?.gameObject.name}, lens {camera.m_Lens.OrthographicSize}; death screen alpha {Scenes.Find("Death Image").GetComponent<CanvasRenderer>().GetColor().a:F2}");
            foreach (var tomb in Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<TombScript>()).Where(t => t != null))
            {
                var text = tomb.GetComponentInChildren<TMP_Text>();
                lines.Add($"tomb at {(Vector2)tomb.transform.position}: \"{text.text}\", alpha {text.color.a:F2}");
            }
            var animals = Engine.Objects.Select(o => o.GetComponent<EnemyController>()).Where(e => e != null);
            lines.Add("animals: " + string.Join("; ", animals.Select(e => $"{e.gameObject.name} at {(Vector2)e.transform.position}, {e.GetComponent<Animator>().currentState}{(e.IsAlive() ? "" : ", dead: " + e.GetDeathMessage())}")));
            lines.Add("scenery: " + string.Join(", ", Engine.Objects.Select(Scenery).Where(s => s != null)));
        }
        // The topmost of what appeared or went away: its parent, if any, was there before and after.
        var now = new HashSet<GameObject>(Engine.Objects);
        List<string> Topmost(HashSet<GameObject> these, HashSet<GameObject> others) =>
            these.Where(o => !others.Contains(o) && (o.transform.parent is null || others.Contains(o.transform.parent.gameObject))).Select(o => o.name).ToList();
        var appeared = Topmost(now, mShown);
        var gone = Topmost(mShown, now);
        if (appeared.Count + gone.Count > 0)
            lines.Add($"appeared: {string.Join(", ", appeared.DefaultIfEmpty("none"))}; gone: {string.Join(", ", gone.DefaultIfEmpty("none"))}");
        mShown = now;
        return string.Join("\n", lines);
    }

    /// <summary>How a grass blade bends, a tree fades or a wall shows; null for anything else.</summary>
    private static string Scenery(GameObject obj)
    {
        if (obj.GetComponent<Grass>() != null)
        {
            var rotation = obj.transform.rotation;
            return $"{obj.name} bent {(int)Math.Round(Math.IEEERemainder(2 * Math.Atan2(rotation.x, rotation.w) * 180 / Math.PI, 360))}°";
        }
        if (obj.GetComponent<TransparentWhenBehind>() != null)
            return $"{obj.name} opacity {obj.GetComponentInChildren<MeshRenderer>().sharedMaterial.GetFloat("Opacity"):F2}";
        if (obj.GetComponent<InvisibleWall>() != null)
            return $"{obj.name} alpha {obj.GetComponent<SpriteRenderer>().color.a:F2}";
        return null;
    }

    private static string Hint(string icon)
    {
        var obj = Scenes.Find(icon);
        return obj.GetComponent<CanvasRenderer>().GetColor().a > 0 ? $"\"{obj.GetComponentInChildren<TMP_Text>().text}\"" : "hidden";
    }
}
