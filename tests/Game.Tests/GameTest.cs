// Puts each test on the start of the program: the stand-ins, the game and the host with their
// static state as at process start, and a data folder of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GameLogicEngine;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Directory.CreateDirectory(DataFolder);
        ResetStatics();
    }

    /// <summary>Starts the program on this test's data folder: a new game, or the saved one.</summary>
    protected void StartGame()
    {
        GameHost.Start(DataFolder);
    }

    /// <summary>Ends the running program and starts it again on the same data folder.</summary>
    protected void Restart()
    {
        ResetStatics();
        StartGame();
    }

    protected static PlayerActor Player
    {
        get { return Engine.Instance.Player; }
    }

    /// <summary>Starts a new game and starts again on its save, edited (see RestartFromSave).</summary>
    protected void StartFromSave(Action<SaveDesc> edit = null, params Type[] notDone)
    {
        StartGame();
        RestartFromSave(edit, notDone);
    }

    /// <summary>
    /// Builds the running game's save with the game's own save writer, counts every lesson done but
    /// those of the given kinds, lets edit change it further, writes it in the game's save format and
    /// starts the program again on it, until the battle is on.
    /// </summary>
    protected void RestartFromSave(Action<SaveDesc> edit = null, params Type[] notDone)
    {
        SaveDesc save = new SaveDesc();
        EngineSupportClass.Instance.BuildSave(ref save, false);
        save.TutorialStepsDone = TutorialSteps().Where(step => !notDone.Contains(step.GetType())).Select(step => step.StepNum).ToList();
        if (edit != null)
        {
            edit(save);
        }
        WriteSave(save);
        Restart();
        Assert.True(RunUntil(() => Player.GetShipRoot().GetState() == ShipRoot.ShipStates.Battle, 10f));
    }

    /// <summary>The tutorial's steps, done ones too, in the engine's order.</summary>
    protected static List<TutorialStepBase> TutorialSteps()
    {
        Transform engine = GameUi.Tutorial.transform;
        return Enumerable.Range(0, engine.childCount).Select(i => engine.GetChild(i).GetComponent<TutorialStepBase>()).ToList();
    }

    /// <summary>The key the game keeps its local save under.</summary>
    protected static string SaveKey
    {
        get { return Private<string>(EngineSupportClass.Instance.infrastructure, "SaveNameKey"); }
    }

    protected static string SavePassword
    {
        get { return Private<string>(EngineSupportClass.Instance.infrastructure, "cached_string"); }
    }

    /// <summary>The local save, read in the game's save format.</summary>
    protected static SaveDesc ReadSave()
    {
        return JsonConvert.DeserializeObject<SaveDesc>(Crypt.Decrypt(PlayerPrefs.GetString(SaveKey), SavePassword));
    }

    /// <summary>Writes the save as the local one, in the game's save format; a restart loads it.</summary>
    protected static void WriteSave(SaveDesc save)
    {
        PlayerPrefs.SetString(SaveKey, Crypt.Encrypt(JsonConvert.SerializeObject(save), SavePassword));
        PlayerPrefs.Save();
    }

    /// <summary>A private field of the target, as the game keeps it.</summary>
    protected static T Private<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    protected static bool Shown(string path)
    {
        return GameHost.Find(path) != null;
    }

    /// <summary>The text shown at that path, or null where none is shown.</summary>
    protected static string Text(string path)
    {
        GameObject go = GameHost.Find(path);
        TextMeshProUGUI text = go != null ? go.GetComponent<TextMeshProUGUI>() : null;
        return text != null && text.enabled ? text.text : null;
    }

    /// <summary>Answers the tutorial's prompts on screen, as a player would (ten at the most).</summary>
    protected static void AnswerPrompts()
    {
        for (int i = 0; i < 10 && GameHost.AnswerPrompt() != "no prompt"; i++)
        {
        }
    }

    /// <summary>Plays on, answering the tutorial's prompts as they come, until the condition holds.</summary>
    protected static bool PlayUntil(Func<bool> condition, float seconds)
    {
        for (float t = 0f; t < seconds && !condition(); t += 1f)
        {
            GameHost.AnswerPrompt();
            GameHost.Run(1f);
        }
        return condition();
    }

    /// <summary>Plays a new game as a player would: answers the lessons, closes the inventory, calls the bosses.</summary>
    protected static void PlayToLevel(int level)
    {
        Engine engine = Engine.Instance;
        for (int i = 0; i < 80 && engine.world.CurrentLevel < level; i++)
        {
            if (GameHost.Command("prompt") == "no prompt" && Shown("InventoryPanel/CloseButton"))
            {
                GameHost.Command("click InventoryPanel/CloseButton");
            }
            GameHost.Command("click CallTheBossButton");
            GameHost.Run(2f);
        }
        Assert.Equal(level, engine.world.CurrentLevel);
    }

    /// <summary>Runs the action with a device setting (an environment variable) set, and clears it after.</summary>
    protected static void WithSetting(string name, string value, Action run)
    {
        Environment.SetEnvironmentVariable(name, value);
        try
        {
            run();
        }
        finally
        {
            Environment.SetEnvironmentVariable(name, null);
        }
    }

    /// <summary>Runs the game until the condition holds or the simulated seconds run out.</summary>
    protected static bool RunUntil(Func<bool> condition, float seconds)
    {
        for (float t = 0f; t < seconds; t += GameHost.Step)
        {
            if (condition())
            {
                return true;
            }
            GameHost.Frame();
        }
        return condition();
    }

    static unsafe void ResetStatics()
    {
        foreach (Assembly assembly in new[] { typeof(UnityEngine.Object).Assembly, typeof(EngineSupportClass).Assembly, typeof(GameHost).Assembly })
        {
            foreach (Type type in assembly.GetTypes())
            {
                if (type.ContainsGenericParameters)
                {
                    continue;
                }
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsLiteral && !field.IsInitOnly)
                    {
                        field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                    }
                }
                if (type.TypeInitializer != null)
                {
                    ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
                }
            }
        }
    }

    public void Dispose()
    {
        Directory.Delete(DataFolder, true);
    }
}
