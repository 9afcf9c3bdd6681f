// The start: the host's scenes and a new game.
using GameLogicEngine;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks how a new game begins: world level 0 with 2 shield repairs, money, XP and a save key once
/// level 2 is reached, and a single warp-in to the origin that moves the journey from
/// Initializations to Battle.
/// </summary>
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
        // Registered before StartGame so the warp-in cannot be missed; only PlayerWarpInEnd events
        // are counted.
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
}
