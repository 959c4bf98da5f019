/*
 * Turns the start's text commands into Engine input and frames. Start registers the scenes and
 * builds the first one. Run parses one command, presses, moves, releases or types through Engine,
 * then runs frames so the scripts see the input. A click by caption uses the controls that GUI
 * recorded in the last frame, so what show printed is what can be clicked.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The start's commands, one a line, each running at least one frame. Points are screen pixels,
/// y down, as `show` prints the controls.
/// </summary>
public static class Shell
{
    public static void Start(string scene)
    {
        Scenes.Register();
        Engine.Start(scene);
        // the first scene shows a moment before the first command, as it would before a person acts
        Frames(10);
    }

    /// <summary>
    /// Invariant culture, so 0.5 reads the same in every locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.quit; i++)
            Engine.Frame();
    }

    /// <summary>
    /// The press is taken in the next frame and the button is released before the one after, so a
    /// script sees the click held for exactly one frame.
    /// </summary>
    static void Click(float x, float y)
    {
        Engine.Press(x, y);
        Frames(1);
        Engine.Release();
        Frames(1);
    }

    // Runs one command; returns what it has to show.
    public static string Run(string line)
    {
        // The line splits in two at most, so a caption such as Main Menu keeps its space.
        string[] w = line.Trim().Split(' ', 2);
        string[] xy = w.Length > 1 ? w[1].Split(' ') : new string[0];
        switch (w[0])
        {
            case "show":
                Frames(1);
                return Show();
            case "click":
                // Two numbers make a point; anything else is taken as a caption, as in click OK.
                if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
                {
                    Click(x, F(xy[1]));
                    return "";
                }
                Drawn d = GUI.LastFrame.FindLast(c => c.caption == w[1] && c.kind != "Label" && c.kind != "Window");
                if (d == null)
                    return "no control \"" + w[1] + "\"\n";
                Click(d.rect.x + d.rect.width / 2, d.rect.y + d.rect.height / 2);
                return "";
            case "press":
                Engine.Press(F(xy[0]), F(xy[1]));
                break;
            case "move":
                Engine.Move(F(xy[0]), F(xy[1]));
                break;
            case "release":
                Engine.Release();
                break;
            case "key":
                Engine.KeyDown(w[1]);
                Frames(1);
                Engine.KeyUp(w[1]);
                break;
            case "slider":
                GUI.SetSlider(int.Parse(xy[0]), F(xy[1]));
                Frames(1);
                break;
            case "wait":
                // Counts frames of 0.02 s each, not scaled time: wait 1 runs 50 frames, and wait
                // 0.01 still runs one.
                Frames(Math.Max(1, (int)Math.Round(F(w[1]) / Engine.step)));
                return "";
            case "quit":
                Engine.quit = true;
                return "";
            case "":
                break;
            default:
                return "commands: show, click TEXT, click X Y, press X Y, move X Y, release, key NAME, slider N VALUE, wait SECONDS, quit\n";
        }
        Frames(1);
        return "";
    }

    static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (Drawn d in GUI.LastFrame)
            sb.AppendLine(d.ToString());
        foreach (GameObject go in Engine.Objects)
            if (go.guiText != null)
                sb.AppendLine("GUIText " + go.name + ": " + go.guiText.text);
        foreach (GameObject go in Engine.Objects)
            sb.AppendLine("object " + go.name + " " + go.transform.position);
        return sb.ToString();
    }
}
