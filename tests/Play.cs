using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as the start does: a scene of example/ in a fresh save folder, typed commands,
// frames; what the game prints is kept in output.
public class Play : IDisposable
{
    static bool registered;
    readonly TextWriter console = Console.Out;
    public readonly StringWriter output = new StringWriter();

    public Play(string scene = "game", int seed = 1)
    {
        if (!registered)
        {
            Scenes.Register();
            registered = true;
        }
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
        Forget();
        Console.SetOut(output);
        UnityEngine.Random.InitState(seed);
        UnityEngine.Object.Destroy(FadeManager.Instance.gameObject);
        Input.Touch(false, new Vector3());
        Application.LoadLevel(scene);
        Application.RunFrame();
    }

    // As if the program were closed: saved data is read again from the folder.
    public static void Forget()
    {
        typeof(SavableSingleton<PlayerData>).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(SavableSingleton<GlobalFlag>).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    // As if the program were started again in the same folder, at the game scene.
    public void Restart()
    {
        Forget();
        Application.LoadLevel("game");
        Frames(2);
    }

    public void Frames(int n)
    {
        Do("wait " + n);
    }

    // Runs frames until the condition holds, at most max of them.
    public void Until(Func<bool> condition, int max = 2000)
    {
        for (int i = 0; !condition(); i++)
        {
            Assert.True(i < max, "not reached in " + max + " frames");
            Application.RunFrame();
        }
    }

    // Lets the bot play until the condition holds.
    public void BotUntil(Func<bool> condition)
    {
        Until(() =>
        {
            Bot(1);
            return condition();
        });
    }

    // Lets the game run without a tap until the result screen is up.
    public void ToResult()
    {
        Until(() => GameObject.Find("Result(Clone)") != null);
        Frames(1);
    }

    public void Do(string command)
    {
        Assert.True(Program.Run(command.Split(' ')), command);
    }

    public static Master Master
    {
        get { return GameObject.FindGameObjectWithTag("Master").GetComponent<Master>(); }
    }

    public static string Text(string name)
    {
        GameObject obj = GameObject.Find(name);
        return obj == null ? null : obj.GetComponent<Text>().text;
    }

    public static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }

    public static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }

    public static object Call(object target, string name, params object[] args)
    {
        return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
    }

    public static PlayerData Data
    {
        get { return SavableSingleton<PlayerData>.Instance; }
    }

    public static string Today
    {
        get { return DateTime.Today.ToString("d"); }
    }

    public static chara[] Charas()
    {
        return Array.ConvertAll(GameObject.FindGameObjectsWithTag("Chara"), g => g.GetComponent<chara>());
    }

    // Taps when a live character nears a block on its way and is not in the air.
    public void Bot(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            bool tap = false;
            foreach (chara c in Charas())
            {
                if (c == null || c.getDelFlag() || !c.getIndexSetFlag() || c.getJumpFlag())
                {
                    continue;
                }
                for (int row = c.getIndexY(); row <= c.getIndexY() + 2; row++)
                {
                    for (int col = c.getIndexX() - 1; col <= c.getIndexX() + 1; col++)
                    {
                        int lp = row < 40 ? c.getPanelIndex() : c.getPanelIndex() % 3 + 1;
                        tap |= GameObject.Find("block" + lp + "_" + row % 40 + "_" + col) != null;
                    }
                }
            }
            Input.Touch(tap && !Input.GetMouseButton(0), Camera.main.WorldToScreenPoint(new Vector3(0, 0, 0)));
            Application.RunFrame();
        }
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }
}
