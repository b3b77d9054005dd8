// The start's host part: it reads a line of typed input, holds its keys for its frames (or clicks a
// button) on the engine's stand-in, and tells what the screen shows after it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the game a line at a time over the engine's shared static state. The constructor registers
/// PlaytestScene.Build, resets the frame count and quit flag and loads the scene, so each new Host
/// starts over. Run turns one line into held keys, a wheel value and a frame count, or runs a
/// showing button's action inside a single frame. Screen then reads the texts, the showing buttons,
/// each body with its icon, and the camera back from PlaytestScene's lists and the engine.
/// </summary>
public class Host
{
    public Host()
    {
        SceneManager.Register("Playtest", PlaytestScene.Build);
        Engine.frame = 0;
        Application.hasQuit = false;
        Engine.Load("Playtest");
    }

    // Keys to hold and a number of frames (1 when none is given), or "click" and a button's name.
    public string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Releases every key before anything runs, so the keys of the next frames count as freshly
        // pressed: after "W 10", a following "W" sees W as down again in its first frame.
        Input.Hold(new KeyCode[0], 0);
        if (words.Length == 2 && words[0] == "click" && PlaytestScene.buttons.TryGetValue(words[1], out var button))
        {
            if (!button.button.activeSelf) return words[1] + " is not showing.\n" + Screen();
            Engine.Frame(button.onClick);
            return Screen();
        }

        var held = new List<KeyCode>();
        float wheel = 0;
        int frames = 0;
        foreach (string word in words)
        {
            if (word == "ScrollUp") wheel = 1;
            else if (word == "ScrollDown") wheel = -1;
            else if (Enum.TryParse(word, out KeyCode key) && char.IsLetter(word[0])) held.Add(key);
            else if (frames == 0 && int.TryParse(word, out frames) && frames > 0) continue;
            else return "Can't read \"" + line + "\"; skipped.\n";
        }
        // At least one frame runs, and a quit during the run stops the frames left.
        for (int i = 0; i < Math.Max(frames, 1) && !Application.hasQuit; i++)
        {
            Input.Hold(held, wheel);
            Engine.Frame();
        }
        return Screen();
    }

    public static string Screen()
    {
        var screen = new StringBuilder($"-- {Engine.time.ToString("F2", CultureInfo.InvariantCulture)}s\n");
        foreach (var text in PlaytestScene.texts)
            screen.Append(text.gameObject.name + ": " + text.text.Replace("\n", " / ") + "\n");
        var showing = PlaytestScene.buttons.Where(b => b.Value.button.activeSelf).Select(b => b.Key + " " + Show(b.Value.button.transform.position));
        screen.Append("Buttons: " + string.Join(", ", showing) + "\n");
        foreach (IconInfo icon in PlaytestScene.icons)
        {
            Transform body = icon.planetRef.transform;
            screen.Append($"{icon.planetRef.name}{(icon.planetRef.activeSelf ? "" : " (gone)")} {Show(body.position)} heading {Show(body.eulerAngles.z)}"
                + $" | icon {Show(icon.transform.position)} heading {Show(icon.transform.eulerAngles.z)} scale {Show(icon.transform.localScale.x)} trail {Show(icon.GetComponent<TrailRenderer>().time)}\n");
        }
        Transform camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        screen.Append($"Camera {Show(camera.position)} distance {Show(-camera.position.z)}\n");
        if (Application.hasQuit) screen.Append("The game has quit.\n");
        return screen.ToString();
    }

    /// <summary>
    /// Adding 0f turns a negative zero into zero, so the screen never shows "-0"; "0.##" keeps at
    /// most two decimals.
    /// </summary>
    private static string Show(float value) => (value + 0f).ToString("0.##", CultureInfo.InvariantCulture);

    private static string Show(Vector3 position) => $"({Show(position.x)}, {Show(position.y)})";
}
