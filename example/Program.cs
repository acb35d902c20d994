// The start program: plays the Unity player's part. It registers the scenes, loads _MainMenu, runs
// frames of 1/60 s and carries out commands read from standard input, one a line.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static PointerEventData s_pointer = new PointerEventData();

    public static void Main(string[] args)
    {
        string dir = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "Data");
        Start(dir);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Run(line);
        }
        // As the Unity player does when the application quits.
        PlayerPrefs.Save();
    }

    // DIR is Application.dataPath: the preferences go in DIR/prefs.txt, the account files in DIR/data.
    public static void Start(string dir)
    {
        Directory.CreateDirectory(Path.Combine(dir, "data"));
        Host.SetDataPath(dir);
        Host.SetPrefsFile(Path.Combine(dir, "prefs.txt"));
        Host.SetPlatform(RuntimePlatform.Android);
        Host.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
        Scenes.Register();
        SceneManager.LoadScene(GameData.MainMenuSceneName);
        Host.Frames(2);
    }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            if (!Command(words)) Console.WriteLine("can't: " + line.Trim());
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + line.Trim() + ": " + e.GetType().Name + ": " + e.Message);
        }
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static bool Command(string[] w)
    {
        switch (w[0])
        {
            case "frames":
                Host.Frames(int.Parse(w[1]));
                return true;
            case "wait":
                Host.Frames((int)Math.Round(Number(w[1]) * 60));
                return true;
            case "key":
                KeyCode key = Enum.Parse<KeyCode>(w[1]);
                Host.PressKey(key);
                Host.Step();
                Host.ReleaseKey(key);
                Host.Step();
                return true;
            case "axis":
                Host.SetAxis(w[1], Number(w[2]));
                return true;
            case "send":
                GameObject target = GameObject.Find(w[1]);
                if (target == null) return false;
                target.SendMessage(w[2], w.Length > 3 ? w[3] : null);
                Host.Step();
                return true;
            case "click":
                Button button = GameObject.Find(w[1])?.GetComponent<Button>();
                if (button == null) return false;
                button.onClick.Invoke();
                Host.Step();
                return true;
            case "press":
            case "drag":
            case "lift":
                return Pointer(w);
            case "load":
                SceneManager.LoadScene(w[1]);
                Host.Step();
                return true;
            case "show":
                Console.Write(Host.Dump());
                return true;
        }
        return false;
    }

    // On the active object that takes drags (the joystick, or a page view): pointer down and begin drag
    // at a screen point, drag to a point, end drag and pointer up.
    static bool Pointer(string[] w)
    {
        var handler = (Component)UnityEngine.Object.FindObjectOfType(typeof(IDragHandler));
        if (handler == null) return false;
        GameObject target = handler.gameObject;
        if (w[0] != "lift") s_pointer.position = new Vector2(Number(w[1]), Number(w[2]));
        if (w[0] == "press")
        {
            target.GetComponent<IPointerDownHandler>()?.OnPointerDown(s_pointer);
            target.GetComponent<IBeginDragHandler>()?.OnBeginDrag(s_pointer);
        }
        else if (w[0] == "drag")
        {
            target.GetComponent<IDragHandler>().OnDrag(s_pointer);
        }
        else
        {
            target.GetComponent<IEndDragHandler>()?.OnEndDrag(s_pointer);
            target.GetComponent<IPointerUpHandler>()?.OnPointerUp(s_pointer);
        }
        Host.Step();
        return true;
    }
}
