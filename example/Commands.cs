using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: starts the game on _MainMenu and turns command lines into clicks,
/// frames and physics events. Every command but wait and show takes one frame after its event.
/// </summary>
public static class Commands
{
    public static void Start()
    {
        Scenes.Register();
        // timeScale is static and shared with the scripts; at 1, each frame adds the full 1/30 s
        // to scaled time.
        Time.timeScale = 1f;
        SceneManager.LoadScene("_MainMenu");
        Engine.Step();
    }

    public static void Run(string line)
    {
        // Splitting is on single spaces, so a doubled space yields an empty word, fails the length
        // guards and ends in the unknown-command branch.
        string[] words = line.Trim().Split(' ');
        float number = 0;
        // The invariant culture makes 0.5 parse the same on any locale; only the last word is
        // tried.
        bool hasNumber = words.Length > 1 && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        GameObject a = null, b = null;
        switch (words[0])
        {
            case "click" when words.Length == 2:
                // Found takes the first active match, so same-named buttons such as Home resolve
                // to the one on the screen currently shown.
                if (!Found(words[1], out a))
                {
                    return;
                }
                Button button = a.GetComponent<Button>();
                if (button == null || !button.interactable)
                {
                    Console.WriteLine("can't click " + words[1]);
                    return;
                }
                Scenes.clicks[a]();
                break;
            case "wait" when words.Length == 2 && hasNumber:
                // Frames are seconds times 30, rounded: wait 1 runs 30 frames, wait 0.01 runs
                // none, and no extra frame follows.
                for (int i = 0; i < Math.Round(number / Engine.frame); i++)
                {
                    Engine.Step();
                }
                return;
            case "hit" when words.Length == 4 && hasNumber:
                if (!Found(words[1], out a) || !Found(words[2], out b))
                {
                    return;
                }
                // Objects at z 0 and z 20 with number 5 give both sides contact point (0,0,10) and
                // relative velocity (0,0,5).
                Vector3 point = (a.transform.position + b.transform.position) * 0.5f;
                Vector3 velocity = new Vector3(0, 0, number);
                a.SendMessage("OnCollisionEnter", new Collision { gameObject = b, contacts = new[] { new ContactPoint { point = point } }, relativeVelocity = velocity });
                b.SendMessage("OnCollisionEnter", new Collision { gameObject = a, contacts = new[] { new ContactPoint { point = point } }, relativeVelocity = velocity });
                break;
            case "enter" when words.Length == 3:
                if (!Found(words[1], out a) || !Found(words[2], out b))
                {
                    return;
                }
                // If a has no Collider, one is added here and stays on a afterwards.
                b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>() ?? a.AddComponent<Collider>());
                break;
            case "particle" when words.Length == 3:
                if (!Found(words[1], out a) || !Found(words[2], out b))
                {
                    return;
                }
                a.SendMessage("OnParticleCollision", b);
                break;
            case "show" when words.Length == 1:
                // Show stops at any object whose own flag is off, so hidden screens and everything
                // under them are left out.
                foreach (GameObject root in Engine.roots.ToArray())
                {
                    Show(root, string.Empty);
                }
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        Engine.Step();
    }

    static bool Found(string name, out GameObject go)
    {
        go = GameObject.Find(name);
        if (go == null)
        {
            Console.WriteLine("no active object named " + name);
        }
        return go != null;
    }

    static void Show(GameObject go, string indent)
    {
        if (!go.activeSelf)
        {
            return;
        }
        Text text = go.GetComponent<Text>();
        Button button = go.GetComponent<Button>();
        Console.WriteLine(indent + go.name + (text != null ? " \"" + text.text + "\"" : string.Empty) + (button != null && !button.interactable ? " [locked]" : string.Empty));
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Show(go.transform.GetChild(i).gameObject, indent + "  ");
        }
    }
}
