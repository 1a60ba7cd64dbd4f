using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// The start: does the Unity player's part on the engine stand-in. It makes the prefabs and the
// scenes (0 menu, 1 game, 2 finish), turns typed commands into frames and prints the screen.
public static class Play
{
    static void Main()
    {
        Begin();
        Console.Write(Screen());
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Console.Write(Command(line));
        }
    }

    // registers the prefabs and the scenes in build order, then opens the menu with its first frame
    public static void Begin()
    {
        Time.timeScale = 1f;
        Application.hasQuit = false;
        Input.Set(-1);
        Resources.Register(Make<SpaceFighter>("Space_Fighter").gameObject);
        foreach (string name in new[] { "Debris", "IPR", "IPG", "IPB" })
        {
            Resources.Register(Make<IP>(name).gameObject);
        }
        Engine.scenes = new Action[]
        {
            () =>
            {
                Make<GameStart>();
                Make<Help>();
                Make<Exit>();
            },
            () =>
            {
                Make<Game>();
                Make<Counter>().gameObject.AddComponent<Text>();
                Make<RGBcounter>().gameObject.AddComponent<Text>();
                Make<Message>().gameObject.AddComponent<Text>();
                Make<Pause>().pop = new GameObject("Popup");
            },
            () =>
            {
                Make<Finish>().gameObject.AddComponent<Text>();
                Make<NewGame>();
                Make<Exit>();
            }
        };
        Engine.Load(0);
        Engine.Frame();
    }

    // carries out one typed command; returns the screen after it, or a line that says what is unknown
    public static string Command(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int n;
        if (word.Length == 2 && word[0] == "wait" && int.TryParse(word[1], out n))
        {
            Frames(n, -1);
        }
        else if (word.Length == 3 && word[0] == "hold" && Enum.TryParse(word[1], out KeyCode key) && int.TryParse(word[2], out n))
        {
            Frames(n, -1, key);
        }
        else if (word.Length == 2 && word[0] == "click" && int.TryParse(word[1], out n))
        {
            Frames(1, n);
        }
        else if ((word.Length == 3 || word.Length == 4) && word[0] == "press")
        {
            // what a UI button does: the method on the object or one of its scripts, inactive ones too
            GameObject target = Engine.objects.FirstOrDefault(o => o.name == word[1]);
            if (target == null)
            {
                return "unknown object " + word[1] + "\n";
            }
            object[] args = word.Skip(3).Select(Argument).ToArray();
            Type[] types = args.Select(a => a.GetType()).ToArray();
            object owner = new object[] { target }.Concat(target.components).FirstOrDefault(o => o.GetType().GetMethod(word[2], types) != null);
            if (owner == null)
            {
                return "unknown method " + word[2] + "\n";
            }
            Engine.Call(owner, owner.GetType().GetMethod(word[2], types), args);
            Frames(1, -1);
        }
        else
        {
            return "unknown command " + line + "\n";
        }
        return Screen();
    }

    // the scene, then each active object: its name and position, a particle's type, a text and its colour
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("scene " + Engine.scene + "\n");
        foreach (GameObject o in Engine.objects.Where(o => o.activeSelf))
        {
            screen.Append($"{o.name} {o.transform.position.x:F2} {o.transform.position.y:F2}");
            IP particle = o.GetComponent<IP>();
            if (particle != null)
            {
                screen.Append(" type " + particle.type);
            }
            Text text = o.GetComponent<Text>();
            if (text != null)
            {
                screen.Append($" \"{text.text}\" {text.color}");
            }
            screen.Append('\n');
        }
        return screen.Append('\n').ToString();
    }

    static void Frames(int n, int mouseButton, params KeyCode[] keys)
    {
        for (int i = 0; i < n && !Application.hasQuit; i++)
        {
            Input.Set(mouseButton, keys);
            Engine.Frame();
        }
        Input.Set(-1);
    }

    static object Argument(string word)
    {
        if (int.TryParse(word, out int number))
        {
            return number;
        }
        if (bool.TryParse(word, out bool flag))
        {
            return flag;
        }
        return word;
    }

    // a new object in the scene, named after its script unless named otherwise
    static T Make<T>(string name = null) where T : Component, new()
    {
        return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
    }
}
