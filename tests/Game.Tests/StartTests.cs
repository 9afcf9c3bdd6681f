// The start (the host's scenes, a new game) and the save format the game keeps its progress in.
using GameLogicEngine;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void NewGameReachesLevelTwoWithGoldXpAndASave()
    {
        StartGame();
        Engine engine = Engine.Instance;
        Assert.Equal(0, engine.world.CurrentLevel);
        Assert.Equal(2, engine.Player.ShieldRepairs.Get());

        PlayToLevel(2);

        Assert.True(engine.Player.Money.Get() > 0);
        Assert.True(engine.Player.XP.Get() > 0);
        Assert.True(PlayerPrefs.HasKey(SaveKey));
    }

    [Fact]
    public void PlayerWarpsInToItsSpawnPointOnceAndTheBattleBegins()
    {
        int arrivals = 0;
        EngineSupportClass.dispatcher.AddListener(e => arrivals += e == (int)EngineSupportClass.EventTypes.PlayerWarpInEnd ? 1 : 0);
        StartGame();
        ShipRoot ship = Engine.Instance.Player.Root;
        Assert.Equal(ShipRoot.ShipStates.InWarp, ship.CurrentState);
        Assert.Equal(Engine.JourneyStates.Initializations, Engine.Instance.CurrentState);

        Assert.True(RunUntil(() => Engine.Instance.CurrentState == Engine.JourneyStates.Battle, 10f));

        Assert.Equal(ShipRoot.ShipStates.Battle, ship.CurrentState);
        Assert.Equal(Vector3.zero, ship.WarpInPosition);
        Assert.Equal(1, arrivals);
    }

    [Fact]
    public void SaveBuiltByTheGameSurvivesItsSaveFormat()
    {
        StartGame();
        GameHost.Run(20f);
        SaveDesc save = new SaveDesc();
        EngineSupportClass.Instance.BuildSave(ref save, false);

        string stored = Crypt.Encrypt(JsonConvert.SerializeObject(save), "test password");
        Assert.DoesNotContain("Money", stored);
        SaveDesc loaded = JsonConvert.DeserializeObject<SaveDesc>(Crypt.Decrypt(stored, "test password"));

        Assert.Equal(JsonConvert.SerializeObject(save), JsonConvert.SerializeObject(loaded));
        Assert.True(loaded.Money > 0);
        Assert.Equal(save.inventory.Count, loaded.inventory.Count);
    }
}
