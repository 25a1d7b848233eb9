/*
 * Runs the game's scenes without a player. The static constructor gives SceneManager the build
 * list and hooks Build to sceneLoaded, so each load first adds a camera and then runs the matching
 * builder from Scenes.Builders. Start resets the Engine, loads the scene and runs one frame. Play
 * then turns each action into pointer or key state in Input followed by Engine frames. Frame walks
 * the live object tree from its roots and appends what the stubs recorded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: it stands in for the engine's player. It loads a scene, builds its objects when
/// the engine says it was loaded, plays the player's actions and shows the frame as text.
/// </summary>
public static class Host
{
    /// <summary>
    /// Position in this array is the build index: 0 is SMScene1, 3 is SlimeSelection and 11 is
    /// Eggs. SMScene6Jeggling and SMScene7 have no entry in Scenes.Builders, so loading them gives
    /// only the camera and the message below.
    /// </summary>
    static readonly string[] BuildList =
    {
        "SMScene1", "SMScene2", "SMScene3", "SlimeSelection", "SMScene5Poking", "SMScene6Jeggling",
        "SMScene7", "SMScene8Squishing", "SMScene9pressing", "SMScene10Stratch", "SMScene11stick", "Eggs",
    };

    static Host()
    {
        SceneManager.buildList = BuildList;
        SceneManager.sceneLoaded += Build;
    }

    static void Build(Scene scene)
    {
        // The camera is added before the builder runs, so Camera.main exists for Pointer, and
        // Poking can find it to attach its effects. It is made even for scenes that have no
        // builder.
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        if (!Scenes.Builders.TryGetValue(scene.name, out var build))
        {
            Console.WriteLine($"scene {scene.name} (index {scene.buildIndex}) is not in this code");
            return;
        }
        build();
    }

    /// <summary>A fresh player that loads the scene by build index or name.</summary>
    public static void Start(string scene)
    {
        Engine.Reset();
        // "3" parses as a number and loads SlimeSelection by index, while "Eggs" does not parse
        // and loads by name.
        if (int.TryParse(scene, out int index)) SceneManager.LoadScene(index);
        else SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>Plays actions: click NAME, hold NAME S, drag NAME X Y, tap X Y, key KEY, wait S, anim NAME.</summary>
    public static void Play(params string[] actions)
    {
        // Each case moves i past its own arguments in the order they appear. A verb given too few
        // arguments reads past the end of the array and throws.
        for (int i = 0; i < actions.Length;)
        {
            string verb = actions[i++];
            switch (verb)
            {
                case "click": Press(At(Object(actions[i++]))); Release(); break;
                // C# evaluates arguments left to right, so the object name is read before the
                // seconds. Release comes after Engine.Run, so the button stays down for the whole
                // wait.
                case "hold": Press(At(Object(actions[i++]))); Engine.Run(Number(actions[i++])); Release(); break;
                case "drag": Drag(Object(actions[i++]), new Vector3(Number(actions[i++]), Number(actions[i++]))); break;
                case "tap": Press(new Vector3(Number(actions[i++]), Number(actions[i++]))); Release(); break;
                case "key":
                    // Enum.Parse here is case-sensitive, so the text must match a KeyCode member
                    // exactly. The key is held for exactly one frame.
                    var key = Enum.Parse<KeyCode>(actions[i++]);
                    Input.SetKey(key, true);
                    Engine.Frame();
                    Input.SetKey(key, false);
                    break;
                case "wait": Engine.Run(Number(actions[i++])); break;
                case "anim": Object(actions[i++]).SendMessage("Complete"); Engine.Frame(); break;
                default: throw new ArgumentException($"unknown action {verb}");
            }
        }
    }

    /// <summary>
    /// Invariant culture makes "1.5" read as one and a half whatever the machine's locale is.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// An inactive object, or one under an inactive parent, is never picked. With duplicate names,
    /// the first one in Engine.Live's order wins.
    /// </summary>
    static GameObject Object(string name) =>
        Engine.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? throw new ArgumentException($"no shown object {name} in the scene");

    /// <summary>
    /// The collider centre is added straight to the world position, without the object's scale or
    /// rotation.
    /// </summary>
    static Vector3 At(GameObject target) =>
        target.transform.position + (target.TryGetComponent(out BoxCollider box) ? box.center : Vector3.zero);

    static void Pointer(Vector3 world) => Input.mousePosition = Camera.main.WorldToScreenPoint(world);

    static void Press(Vector3 world)
    {
        // The pointer moves before the button goes down, so the frame sees the press at the
        // target.
        Pointer(world);
        Input.SetMouseButton(true);
        Engine.Frame();
    }

    static void Release()
    {
        Input.SetMouseButton(false);
        Engine.Frame();
    }

    /// <summary>Presses on the object and moves the pointer to the point over half a second.</summary>
    static void Drag(GameObject target, Vector3 to)
    {
        Vector3 from = At(target);
        Press(from);
        const int steps = 30;
        // With 30 steps, the first frame is 1/30 of the way and the last lands exactly on the end
        // point. Release then runs one more frame there.
        for (int s = 1; s <= steps; s++)
        {
            Pointer(Vector3.Lerp(from, to, s / (float)steps));
            Engine.Frame();
        }
        Release();
    }

    /// <summary>What the player would see now, one object a line, children indented.</summary>
    public static string Frame()
    {
        var text = new StringBuilder();
        var scene = SceneManager.GetActiveScene();
        text.AppendLine($"== scene {scene.name} (index {scene.buildIndex}) at {Time.time:F2} s");
        foreach (var root in Engine.Live().Where(g => g.transform.parent == null)) Describe(root, "", text);
        text.AppendLine($"scene asked for: {SceneManager.requested}");
        // Repeats are counted and kept in first-played order, so Pop, Click, Pop becomes "Pop x2,
        // Click".
        text.AppendLine("sounds played: " + string.Join(", ", AudioSource.played.GroupBy(s => s).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key)));
        text.AppendLine($"address opened: {Application.openedURL}");
        text.AppendLine("ads asked for: " + string.Join(", ", AdsHandler.Instance.Asked.Where(a => a != "RemoveBanner")));
        return text.ToString();
    }

    static void Describe(GameObject g, string indent, StringBuilder text)
    {
        var t = g.transform;
        var line = $"{indent}{g.name}: pos {t.position} scale {t.localScale} rot {t.eulerAngles.z:F1}";
        // An object counts as shown only if it is active in the hierarchy and, when it has a
        // SpriteRenderer, that renderer is enabled. An Image has no effect on this.
        bool shown = g.activeInHierarchy;
        if (g.TryGetComponent(out SpriteRenderer sprite))
        {
            line += $" sprite {sprite.sprite?.name ?? "-"} alpha {sprite.color.a:F2}";
            shown &= sprite.enabled;
        }
        if (g.TryGetComponent(out Image image)) line += $" image {image.sprite?.name ?? "-"} alpha {image.color.a:F2} fill {image.fillAmount:F2}";
        if (g.TryGetComponent(out ParticleSystem particles) && particles.isPlaying) line += " [particles playing]";
        // Only objects with both a BoxCollider and a cs2dButton get the tag. If either of the two
        // is disabled, the tag reads [button off].
        if (g.TryGetComponent(out BoxCollider box) && g.TryGetComponent(out cs2dButton button))
            line += box.enabled && button.enabled ? " [button]" : " [button off]";
        text.AppendLine(line + (shown ? "" : " (hidden)"));
        for (int i = 0; i < t.childCount; i++) Describe(t.GetChild(i).gameObject, indent + "  ", text);
    }
}
