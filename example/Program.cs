// The example host: plays the Unity player's part for the game's scripts. It starts the player
// on the Loading scene, then reads commands from standard input, a line at a time:
//   wait S                 runs S seconds of frames
//   Type.Method [arg]      a button press: Method of the scene's Type component, with arg
//   android Name value     what the Android activity answers from now on to Name
//   show                   the screen: the active scene and each active object
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    public static void Start()
    {
        Player.sceneBuilder = Scenes.Build;
        Player.Start("Loading");
    }

    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], CultureInfo.InvariantCulture, out float seconds))
        {
            Player.Run(seconds);
        }
        else if (words[0] == "android" && words.Length == 3 && int.TryParse(words[2], out int answer))
        {
            AndroidJavaObject.answers[words[1]] = answer;
        }
        else if (words[0] == "show")
        {
            Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
            foreach (GameObject gameObject in SceneManager.GetActiveScene().GetRootGameObjects())
            {
                Show(gameObject.transform, "");
            }
        }
        else if (words[0].Split('.') is [string typeName, string methodName])
        {
            Press(typeName, methodName, words.Length > 1 ? words[1] : null);
        }
        else
        {
            Console.WriteLine("unknown command: " + line);
        }
    }

    static void Press(string typeName, string methodName, string arg)
    {
        Type type = typeof(Loading).Assembly.GetType(typeName);
        UnityEngine.Object component = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
        MethodInfo method = component?.GetType().GetMethod(methodName);
        if (method == null)
        {
            Console.WriteLine("no " + typeName + "." + methodName + " in this scene");
            return;
        }
        object[] args = arg == null ? null : new object[] { int.TryParse(arg, out int number) ? number : arg };
        try
        {
            method.Invoke(component, args);
        }
        catch (Exception exception)
        {
            Console.WriteLine("exception: " + (exception.InnerException ?? exception).Message);
        }
    }

    static void Show(Transform transform, string indent)
    {
        if (!transform.gameObject.activeSelf)
        {
            return;
        }
        string line = indent + transform.name;
        Text text = transform.GetComponent<Text>();
        Image image = transform.GetComponent<Image>();
        if (text != null)
        {
            line += " \"" + text.text + "\"";
        }
        if (image?.sprite != null)
        {
            line += " sprite=" + image.sprite.name;
        }
        if (image != null)
        {
            line += " fill=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
        }
        Console.WriteLine(line);
        for (int i = 0; i < transform.childCount; i++)
        {
            Show(transform.GetChild(i), indent + "  ");
        }
    }
}
