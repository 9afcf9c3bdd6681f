// Puts each test on the start of the program: the stand-ins, the game and the host with their
// static state as at process start, and a data folder of its own.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GameLogicEngine;
using Newtonsoft.Json;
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

    /// <summary>
    /// Starts a new game, saves it, edits the save (read and written in the game's own format, past
    /// every lesson) and starts the program again on it, until the battle is on.
    /// </summary>
    protected void StartFromSave(Action<SaveDesc> edit)
    {
        StartGame();
        SaveLoader.Instance.Save();
        GameInfrastructure infrastructure = EngineSupportClass.Instance.infrastructure;
        Func<string, string> field = name => (string)typeof(GameInfrastructure)
            .GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(infrastructure);
        string key = field("SaveNameKey"), password = field("cached_string");
        SaveDesc save = JsonConvert.DeserializeObject<SaveDesc>(Crypt.Decrypt(PlayerPrefs.GetString(key), password));
        save.TutorialStepsDone = UnityEngine.Object.FindObjectOfType<TutorialEngine>()
            .GetComponentsInChildren<TutorialStepBase>().Select(step => step.StepNum).ToList();
        edit(save);
        PlayerPrefs.SetString(key, Crypt.Encrypt(JsonConvert.SerializeObject(save), password));
        Restart();
        Assert.True(RunUntil(() => Engine.Instance.Player.GetShipRoot().GetState() == ShipRoot.ShipStates.Battle, 10f));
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
