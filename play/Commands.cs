// The typed input of the start, one command a line: wait, sleep, click, key, hold, release, axis,
// slide, touch, part and show. An unknown command or object is reported on one line and the run
// goes on; so does a click whose listener throws, logged as the engine logs it.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Commands
{
    public static void Execute(string line)
    {
        var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        try
        {
            switch (words[0])
            {
                case "wait": Engine.Run(Number(words[1])); break;
                case "sleep": Sleep(Number(words[1])); break;
                case "click": Click(words[1]); break;
                case "key": Input.PressKey(Enum.Parse<KeyCode>(words[1])); Engine.Frame(); break;
                case "hold": CrossPlatformInputManager.SetButtonDown(words[1]); break;
                case "release": CrossPlatformInputManager.SetButtonUp(words[1]); break;
                case "axis": CrossPlatformInputManager.SetAxis(words[1], Number(words[2])); break;
                case "slide": Slide(words[1], Number(words[2])); break;
                case "touch": Contact(words, Engine.Touch); break;
                case "part": Contact(words, Engine.Part); break;
                case "show": Show(); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Console.WriteLine("bad command: " + line);
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>Runs the frames at 60 a second of real time, for the game's waits on the wall clock.</summary>
    static void Sleep(float seconds)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 1; i <= seconds / Engine.FrameStep && !Engine.quit; i++)
        {
            Engine.Frame();
            var ahead = (int)(i * Engine.FrameStep * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0) System.Threading.Thread.Sleep(ahead);
        }
    }

    static GameObject Named(string name)
    {
        var go = GameObject.Find(name);
        if (go == null) Console.WriteLine("no active object named " + name);
        return go;
    }

    static void Click(string name)
    {
        var target = Named(name);
        try
        {
            if (target?.GetComponent<Toggle>() is Toggle toggle) { toggle.isOn = !toggle.isOn; return; }
            var button = target?.GetComponent<Button>();
            if (button == null) { if (target != null) Console.WriteLine(name + " has no Button"); return; }
            if (!button.interactable || !button.enabled) Console.WriteLine(name + " is not interactable");
            else button.onClick.Invoke();
        }
        catch (Exception e) { Engine.LogException(e, name + " click"); }
    }

    static void Slide(string name, float value)
    {
        var target = Named(name);
        if (target?.GetComponent<Slider>() is Slider slider) slider.value = value;
        else if (target != null) Console.WriteLine(name + " has no Slider");
    }

    static void Contact(string[] words, Action<GameObject, GameObject> act)
    {
        GameObject a = Named(words[1]), b = Named(words[2]);
        if (a != null && b != null) act(a, b);
    }

    /// <summary>The screen: scene, game time, every active label and the player's money.</summary>
    public static void Show()
    {
        Console.WriteLine("[" + SceneManager.GetActiveScene().name + " at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s]");
        foreach (var go in Engine.Objects().Where(go => go.activeInHierarchy))
            if (go.GetComponent<Text>() is Text label && label.enabled && label.text != "")
                Console.WriteLine("  " + go.name + ": " + label.text);
        Console.WriteLine("  money: " + ConfigurationDirector.Player.Money);
    }
}
