/*
 * Runs the game as a console loop: Start() registers the scenes, loads the splash and steps fixed
 * frames until the home scene is active, then Main prints the screen and handles one command per
 * input line. Each command finds its target among live, active objects by name and feeds its input
 * through Frames(), which steps one frame with the action and one more after it. Show() renders
 * the state as text: each active root canvas with its labels, bars and buttons, then enemies,
 * boosters and players with screen position and health.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: runs the game and reads typed commands, one a line, until the input ends.
/// </summary>
public static class Game
{
    /// <summary>
    /// Each simulated frame advances time by this much, so 50 frames make one second.
    /// </summary>
    public const float FrameTime = 0.02f;

    const string Help = "commands: press NAME | down NAME [X Y] | up NAME [X Y] | key NAME | wait SECONDS | show";

    public static void Main()
    {
        // Invariant culture makes float.Parse and the 0.00 formats in Show use a dot as the
        // decimal mark whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Start();
        Console.WriteLine(Help);
        Console.Write(Show());
        // Lines are read until ReadLine returns null at end of input; replies carry their own
        // newlines, so they are written as they are.
        string line;
        while ((line = Console.ReadLine()) != null) Console.Write(Run(line));
    }

    /// <summary>Loads the splash (build index 0) and runs until the home scene is up.</summary>
    public static void Start()
    {
        Application.identifier = Constants.GAME_NAME;
        Scenes.Register();
        Host.LoadScene(0);
        // At most 100 frames (2 s) are stepped while waiting for the main menu scene; if it never
        // becomes active the loop just stops, and one more frame follows either way.
        for (int i = 0; i < 100 && Host.ActiveScene != Constants.MainMenu; i++) Host.Step(FrameTime);
        Host.Step(FrameTime);
    }

    public static void Wait(float seconds)
    {
        // The frame count is seconds / 0.02, rounded: wait 1 steps 50 frames, wait 0.1 steps 5,
        // and a wait far under half a frame steps none.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Host.Step(FrameTime);
    }

    /// <summary>Carries out one command and returns what it prints.</summary>
    public static string Run(string line)
    {
        // Splitting drops empty entries, so repeated spaces don't matter; a blank line or one
        // starting with # returns nothing.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return "";
        string name = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "press":
                // The button must sit on an active object and be interactable; its click runs
                // inside the first of the two frames.
                var button = Active<Button>(name);
                if (button == null) return $"no button {name} on screen\n";
                if (!button.interactable) return $"{name} cannot be pressed now\n";
                Frames(() => button.onClick.Invoke());
                return "";
            case "down":
            case "up":
                var trigger = Active<EventTrigger>(name);
                if (trigger == null) return $"nothing to touch named {name}\n";
                bool down = words[0] == "down";
                // Screen coordinates come from the third and fourth words when both are given,
                // otherwise the current Input.mousePosition is reused; z is 0.
                var at = words.Length > 3 ? new Vector3(float.Parse(words[2]), float.Parse(words[3])) : Input.mousePosition;
                Input.Pointer(at, down);
                Frames(() =>
                {
                    // In the input frame the EasyTouch gesture at that point is raised first, then
                    // the trigger's down or up calls.
                    var gesture = new Gesture { position = at };
                    if (down) EasyTouch.RaiseTouchStart(gesture); else EasyTouch.RaiseTouchUp(gesture);
                    (down ? trigger.pointerDown : trigger.pointerUp).Invoke();
                });
                return "";
            case "key":
                // Key names parse case-insensitively against KeyCode, so key space and key Space
                // both work.
                if (!Enum.TryParse(name, true, out KeyCode key)) return $"no key {name}\n";
                Input.PressKey(key);
                // The key is pressed before the two frames, with no extra action in the first.
                Frames(null);
                return "";
            case "wait":
                Wait(float.Parse(name));
                return "";
            case "show":
                return Show();
            default:
                // Any unknown command prints the help line.
                return Help + "\n";
        }
    }

    /// <summary>The frame that handles the input, and the next, in which what it made starts.</summary>
    static void Frames(Action input)
    {
        Host.Step(FrameTime, input);
        Host.Step(FrameTime);
    }

    /// <summary>The newest object on screen with that name and component.</summary>
    static T Active<T>(string name) where T : Component =>
        Host.Live().Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<T>())
            .LastOrDefault(c => c != null);

    /// <summary>The screen: each menu, popup and HUD with its texts, bars and buttons, then what is
    /// in the world with its screen position.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        // Header line: scene index, simulated time to two decimals, and paused when the time scale
        // is 0.
        sb.AppendLine($"-- scene {Host.ActiveScene}, {Time.time:0.00} s{(Time.timeScale == 0 ? ", paused" : "")} --");
        // Only active root objects carrying a Canvas are listed, one line each.
        foreach (var root in Host.Live().Where(g => g.transform.parent == null && g.activeInHierarchy && g.GetComponent<Canvas>() != null))
        {
            var items = new List<string>();
            // Skip(1) leaves out the root itself, which GetComponentsInChildren returns first.
            foreach (var t in root.GetComponentsInChildren<Transform>().Skip(1))
            {
                var go = t.gameObject;
                // Slot and Bullet objects under a Shells holder are not listed one by one; the
                // holder is summarised as enabled Bullet images over all of them, e.g. Shells0
                // 6/9.
                if (t.parent.name.StartsWith("Shells") || t.parent.parent?.name.StartsWith("Shells") == true) continue;
                if (go.name.StartsWith("Shells"))
                {
                    var slots = go.GetComponentsInChildren<Image>().Where(i => i.name == "Bullet").ToList();
                    items.Add($"{go.name} {slots.Count(i => i.enabled)}/{slots.Count}");
                    continue;
                }
                var text = go.GetComponent<Text>();
                // Labels show as name: text, leaving out empty ones; images named ...Bar or
                // ...Fill show their fill to two decimals; buttons show as [name], with x added
                // when not interactable.
                if (text != null && text.text != "") items.Add($"{go.name}: {text.text}");
                var image = go.GetComponent<Image>();
                if (image != null && (go.name.EndsWith("Bar") || go.name.EndsWith("Fill"))) items.Add($"{go.name} {image.fillAmount:0.00}");
                var button = go.GetComponent<Button>();
                if (button != null) items.Add($"[{go.name}{(button.interactable ? "" : " x")}]");
            }
            // (Clone) is stripped from the name, and the tag follows in angle brackets unless it
            // is Untagged.
            sb.AppendLine($"{root.name.Replace("(Clone)", "")}{(root.tag == "Untagged" ? "" : $" <{root.tag}>")}: {string.Join("  ", items)}");
        }
        var camera = Camera.main;
        // The world part lists active objects tagged as enemy, booster or player.
        foreach (var go in Host.Live().Where(g => g.activeInHierarchy && (g.CompareTag(Tags.Enemy) || g.CompareTag(Tags.Booster) || g.CompareTag(Tags.player))))
        {
            // The screen point is taken at the box collider's centre when there is one, e.g. 1
            // above an enemy's feet, else at the object's position.
            var at = camera.WorldToScreenPoint(go.transform.position + (go.GetComponent<BoxCollider>()?.center ?? Vector3.zero));
            // Health comes from HealthBar for enemies and PlayerHealth for players, rounded to
            // whole numbers; an object with neither shows none.
            var health = go.GetComponent<HealthBar>() != null ? $", health {go.GetComponent<HealthBar>()._Health:0}"
                : go.GetComponent<PlayerHealth>() != null ? $", health {go.GetComponent<PlayerHealth>().health:0}" : "";
            sb.AppendLine($"  {go.name.Replace("(Clone)", "")} at {at.x:0} {at.y:0}{health}");
        }
        return sb.ToString();
    }
}
