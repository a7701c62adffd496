// The start: loads the scene guide, then reads typed commands, a command a line, feeding touches
// and running frames, and exits at the end of the input. Coordinates are world units.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const string Help = "commands: tap X Y | drag X1 Y1 X2 Y2 | wait N | press NAME | show NAME";

    public static void Main()
    {
        Scenes.Register();
        Application.LoadLevel("guide");
        Application.RunFrame();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            try
            {
                if (!Run(words))
                {
                    Console.WriteLine(Help);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
    }

    public static bool Run(string[] words)
    {
        switch (words[0] + words.Length)
        {
            case "tap3":
                Touch(true, Number(words[1]), Number(words[2]));
                Touch(false, Number(words[1]), Number(words[2]));
                return true;
            case "drag5":
                for (int i = 0; i <= 10; i++)
                {
                    Touch(true, Number(words[1]) + (Number(words[3]) - Number(words[1])) * i / 10, Number(words[2]) + (Number(words[4]) - Number(words[2])) * i / 10);
                }
                Touch(false, Number(words[3]), Number(words[4]));
                return true;
            case "wait2":
                for (int i = int.Parse(words[1]); i > 0; i--)
                {
                    Application.RunFrame();
                }
                return true;
            case "press2":
                GameObject button = Find(words[1]);
                if (button == null || button.GetComponent<Button>() == null)
                {
                    Console.WriteLine(words[1] + ": none");
                    return true;
                }
                button.GetComponent<Button>().onClick.Invoke();
                Application.RunFrame();
                return true;
            case "show2":
                GameObject obj = Find(words[1]);
                if (obj == null)
                {
                    Console.WriteLine(words[1] + ": none");
                }
                else
                {
                    Console.WriteLine(words[1] + ": " + (obj.GetComponent<Text>() != null ? obj.GetComponent<Text>().text : "shown"));
                }
                return true;
        }
        return false;
    }

    static GameObject Find(string name)
    {
        GameObject obj = GameObject.Find(name);
        return obj != null ? obj : GameObject.Find(name + "(Clone)");
    }

    static void Touch(bool touching, float x, float y)
    {
        Input.Touch(touching, Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
        Application.RunFrame();
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
