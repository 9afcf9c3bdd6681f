// Battle: the weapon's shots and the kills they pay, the enemies' fire, choosing the main target,
// steering, level progress and the level's end, HP bars, and the wrecks a kill leaves.
using System;
using System.Collections.Generic;
using System.Linq;
using Forge3D;
using GameLogicEngine;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    Engine engine;

    void Begin()
    {
        StartGame();
        engine = Engine.Instance;
    }

    /// <summary>
    /// Plays as a player would until the condition holds: answers the tutorial's prompts, closes
    /// the inventory a lesson left open, takes the rewards that pop up, and calls the boss when the
    /// level is done.
    /// </summary>
    bool Play(Func<bool> condition, float seconds)
    {
        for (float end = Time.time + seconds; Time.time < end;)
        {
            GameHost.AnswerPrompt();
            if (!TutorialUILayer.UILayerIsOn)
            {
                GameHost.Command("click InventoryPanel/CloseButton");
                GameHost.Command("click CongratulationPanel/IconButton");
                if (engine.world.GetCurrentLevel().isProgressDone())
                {
                    GameHost.Command("click CallTheBossButton");
                }
            }
            if (RunUntil(() => TutorialUILayer.UILayerIsOn || condition(), 2f) && !TutorialUILayer.UILayerIsOn)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>Starts the game again from its own save, moved on to that level.</summary>
    void RestartAtLevel(int level)
    {
        SaveDesc save = new SaveDesc();
        EngineSupportClass.Instance.BuildSave(ref save, false);
        save.WorldLevel = level;
        save.WorldLevelProgress = 0;
        WriteSave(save);
        Restart();
        engine = Engine.Instance;
    }

    List<Enemy> LiveEnemies()
    {
        return engine.world.GetCurrentLevel().Enemies
            .Where(e => e.isAlive() && e.Root != null && e.Root.CurrentState == ShipRoot.ShipStates.Battle).ToList();
    }

    double Stat(ActorStatistics.Items item)
    {
        return engine.Player.TotalStats.Get(item);
    }

    [Fact]
    public void TheWeaponsShotLowersItsTargetsHpAndTheKillPaysGoldAndProgress()
    {
        Begin();
        AttackDescriptor shot = null;
        F3DProjectile projectile = null;
        double hpAtShot = 0;
        engine.Player.AttackDispatcher.AddListener(desc =>
        {
            if (shot == null && desc.Type == AttackDescriptor.AttackType.MainAttack)
            {
                shot = desc;
                hpAtShot = ((Enemy)desc.Target).GetHP();
                projectile = UnityEngine.Object.FindObjectsOfType<F3DProjectile>().FirstOrDefault(p => p.desc != null && p.desc.Target == desc.Target);
            }
        });
        Assert.True(RunUntil(() => shot != null, 10f));
        Enemy target = (Enemy)shot.Target;
        Assert.NotNull(projectile);
        Assert.Equal(target.GetMaxHP(), hpAtShot);

        // The hit lands when a shot arrives, some frames later, through the ship's DamageApplyer
        // and the engine.
        int shotFrame = Time.frameCount;
        Assert.True(RunUntil(() => target.GetHP() < hpAtShot, 3f));
        Assert.True(Time.frameCount > shotFrame + 1);
        Assert.True(Stat(ActorStatistics.Items.TotalDamage) > 0);

        Assert.True(RunUntil(() => !target.isAlive(), 20f));
        Assert.True(Stat(ActorStatistics.Items.Frags) >= 1);
        Assert.True(engine.world.GetCurrentLevel().Progress >= 1);
        // The gold arrives with its particle.
        TMPro.TextMeshProUGUI counter = GameHost.Find("GameUICanvas/HUD/GoldCounter").GetComponent<TMPro.TextMeshProUGUI>();
        Assert.True(RunUntil(() => engine.Player.Money.Get() > 0 && counter.text == engine.Player.Money.ValueStr, 5f));
    }

    [Fact]
    public void ALevelOfTwentyKillsEndsOnceAlsoAfterTheEnemyPoolHasWrapped()
    {
        Begin();
        Assert.True(Play(() => engine.world.CurrentLevel == 3, 300f));
        // More kills than the 50 pooled enemies: the pool has handed its enemies out again.
        Assert.True(Stat(ActorStatistics.Items.Frags) > 50);
        // Levels not yet entered are no boss levels: the next boss is at level 5.
        Assert.Equal(5, engine.world.GetNearestBossLevel().GetData().Level);

        WorldLevel level = engine.world.GetCurrentLevel();
        int finished = 0, highest = 0;
        engine.dispatcher.AddListener(e => { if (e == (int)Engine.EventTypes.LevelFinished) finished++; });
        engine.world.dispatcher.AddListener(e => highest = Math.Max(highest, level.Progress));
        Assert.True(Play(() => engine.world.CurrentLevel == 4 && engine.CurrentState == Engine.JourneyStates.Battle, 200f));
        Play(() => false, 10f);

        Assert.Equal(1, finished);
        Assert.Equal(20, highest);
        Assert.Equal(4, engine.world.CurrentLevel);
        Assert.InRange(engine.world.GetCurrentLevel().Progress, 1, 19);

        // The HUD: kills left, the player's level, and the level strip around level 4 with the
        // boss levels 2 and 5 as boss icons.
        GameHost.Frame();
        Assert.Equal((20 - engine.world.GetCurrentLevel().Progress).ToString(), Text("LevelProgress/ProgressBar/ProgressText"));
        Assert.StartsWith(engine.Player.GetPlayerLevel() + " ", Text("PlayerLevelText"));
        Assert.Equal("3", Text("LevelIndicator-1/LevelNum"));
        Assert.Equal("6", Text("LevelIndicator2/LevelNum"));
        Assert.Null(Text("LevelIndicator-2/LevelNum"));
        Assert.Null(Text("LevelIndicator1/LevelNum"));
    }

    [Fact]
    public void PlayGoesOnPastTheLastLevelOfTheDataWithTheStripShowingTheLevelsAhead()
    {
        // The data holds levels 0 to 59; the strip reads two levels ahead.
        StartFromSave(s => s.WorldLevel = 60);
        engine = Engine.Instance;
        Assert.True(RunUntil(() => engine.CurrentState == Engine.JourneyStates.Battle && LiveEnemies().Count > 0, 10f));
        Assert.Equal("58", Text("LevelIndicator-2/LevelNum"));
        Assert.Equal("61", Text("LevelIndicator1/LevelNum"));
    }

    [Fact]
    public void AHitOnADeadEnemyNeitherKillsNorPaysAgain()
    {
        Begin();
        Assert.True(RunUntil(() => LiveEnemies().Count > 0, 10f));
        Enemy enemy = LiveEnemies()[0];
        double frags = Stat(ActorStatistics.Items.Frags);
        int died = 0;
        enemy.dispatcher.AddListener(e => { if (e == (int)Enemy.EventTypes.Died) died++; });
        AttackDescriptor hit = new AttackDescriptor();
        hit.Attacker = engine.Player;
        hit.Target = enemy;
        hit.Damage = enemy.GetMaxHP();

        Assert.NotNull(engine.ApplyDamage(hit, enemy));
        Assert.Null(engine.ApplyDamage(hit, enemy));
        Assert.Equal(1, died);
        Assert.Equal(frags + 1, Stat(ActorStatistics.Items.Frags));
    }

    [Fact]
    public void TappingAnEnemyMakesItTheMainTargetThatTakesFullDamage()
    {
        Begin();
        Assert.True(Play(() => Time.time > 13f && LiveEnemies().Count(e => !e.isMainTarget) >= 2, 60f));
        // The tap goes to whatever is on top there (a salvage marker, a nearer ship): then again.
        Enemy tapped = null;
        for (int attempt = 0; attempt < 5 && (tapped == null || !tapped.isMainTarget); attempt++)
        {
            tapped = LiveEnemies().Where(e => !e.isMainTarget).OrderBy(e => e.GetHpPercent()).Last();
            GameHost.Tap(GameHost.ScreenPoint(tapped.Root.gameObject), 0f);
        }
        Assert.True(tapped.isMainTarget);
        Assert.Single(engine.world.GetCurrentLevel().Enemies, e => e.isMainTarget);

        // The marker sits on the tapped ship.
        GameHost.Frame();
        GameObject marker = GameHost.Find("DynamicCanvas/MainTargetMarker");
        Assert.NotNull(marker);
        Assert.InRange((GameHost.ScreenPoint(marker) - GameHost.ScreenPoint(tapped.Root.gameObject)).magnitude, 0f, 40f);

        // In one volley the main target takes the full shot, the others a fifth.
        List<(IBattleActor target, AttackDescriptor.AttackType type, double damage, bool crit)> volley = new List<(IBattleActor, AttackDescriptor.AttackType, double, bool)>();
        int frame = -1;
        engine.Player.AttackDispatcher.AddListener(d =>
        {
            if (d.Type != AttackDescriptor.AttackType.Skill && (frame < 0 || frame == Time.frameCount))
            {
                frame = Time.frameCount;
                volley.Add((d.Target, d.Type, d.Damage, d.isCrit));
            }
        });
        Assert.True(RunUntil(() => frame >= 0 && Time.frameCount > frame, 3f));
        var main = Assert.Single(volley, d => d.target == tapped);
        Assert.Equal(AttackDescriptor.AttackType.MainAttack, main.type);
        var other = volley.First(d => d.target != tapped);
        Assert.Equal(AttackDescriptor.AttackType.SecondaryAttack, other.type);
        if (!main.crit)
        {
            Assert.Equal(main.damage / 5, other.damage, 6);
        }
    }

    [Fact]
    public void TouchingThePlayFieldTurnsTheShipToThePoint()
    {
        Begin();
        Assert.True(Play(() => Time.time > 13f, 60f));
        Transform ship = engine.Player.Root.transform;
        // A point on the field behind the ship.
        Vector3 point = ship.position - ship.forward * 40f;
        Vector3 screen = Camera.main.WorldToScreenPoint(point);
        double changes = Stat(ActorStatistics.Items.DirectionChages);

        GameHost.Command("touch " + (int)screen.x + " " + (int)screen.y);
        Vector3 heading = point - ship.position;
        heading.y = 0f;
        Assert.True(Vector3.Angle(ship.forward, heading) > 150f);
        Assert.True(Stat(ActorStatistics.Items.DirectionChages) > changes);

        GameHost.Run(3f);
        Assert.True(Vector3.Angle(ship.forward, heading) < 10f);
    }

    [Fact]
    public void EnemyShipsCarryHpBarsThatShowTheirHp()
    {
        Begin();
        Assert.True(RunUntil(() => LiveEnemies().Any(e => e.GetHpPercent() < 1f), 20f));
        EnergyBarFollowObject[] bars = UnityEngine.Object.FindObjectsOfType<EnergyBarFollowObject>();
        foreach (Enemy enemy in LiveEnemies())
        {
            Assert.Single(bars, b => b.followObject == enemy.Root.gameObject);
        }
        // Each bar shows its ship's HP (as of the frame's start: shots landing later show next frame).
        Assert.True(RunUntil(() => LiveEnemies().All(e => UnityEngine.Object.FindObjectsOfType<EnergyBarFollowObject>()
            .Single(b => b.followObject == e.Root.gameObject).GetComponent<EnergyBar>().ValueF == e.GetHpPercent()), 1f));

        Enemy hit = LiveEnemies().First(e => e.GetHpPercent() < 1f);
        Assert.True(RunUntil(() => !hit.isAlive(), 20f));
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<EnergyBarFollowObject>(), b => b.followObject == hit.Root.gameObject);
    }

    [Fact]
    public void EnemyShotsLowerThePlayersShield()
    {
        Begin();
        double max = engine.Player.GetMaxHP();
        bool fired = false;
        Assert.True(RunUntil(() => LiveEnemies().Count > 0, 10f));
        foreach (Enemy enemy in engine.world.GetCurrentLevel().Enemies)
        {
            enemy.AttackDispatcher.AddListener(d => fired |= d.Target == engine.Player && engine.Player.GetHP() == max);
        }
        Assert.True(RunUntil(() => engine.Player.GetHP() < max, 30f));
        Assert.True(fired);
    }

    [Fact]
    public void TheRepairShipHealsADamagedAllyWithItsRay()
    {
        Begin();
        // From level 12 on, half the groups bring a repair ship: start there, a level further while
        // none comes.
        Enemy healer = null;
        for (int level = 12; healer == null && level < 24; level++)
        {
            RestartAtLevel(level);
            Play(() => (healer = LiveEnemies().FirstOrDefault(e => e.Root.GetRole() == MinionRole.Repair)) != null, 10f);
        }
        Assert.NotNull(healer);
        Enemy healed = null;
        healer.AttackDispatcher.AddListener(d =>
        {
            if (healed == null && d.Target is Enemy ally && ally != healer)
            {
                healed = ally;
            }
        });
        Assert.True(Play(() => healed != null, 30f));
        Assert.True(healer.Root.GetComponentInChildren<RayRepairShipLogic>().Ray.gameObject.activeSelf);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<DamageText>(), t => t.GetComponent<TMPro.TextMeshProUGUI>().text.StartsWith("+"));
    }

    [Fact]
    public void AKillLeavesAWreckOfItsLootWhoseMarkerTapPullsItInAndPays()
    {
        Begin();
        // Level 1 is the first whose wrecks carry loot.
        Assert.True(Play(() => engine.world.CurrentLevel == 1, 120f));
        // A ship carrying health leaves a health wreck where it dies.
        double gained;
        Wreck wreck = PullInAWreckOf(Wreck.Types.Health, out gained);
        WrackInfoMarker marker = WrackInfoMarker.Markers.First(m => m.itsWrack == wreck);
        // Pulled in, it is collected: the health wreck sends drones to the ship.
        Assert.True(RunUntil(() => !wreck.Tracked, 10f));
        Assert.True(Stat(ActorStatistics.Items.WracksGained) > gained);
        Assert.DoesNotContain(WrackInfoMarker.Markers, m => m.itsWrack == wreck);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<PlayerDroneSwarm>(), d => d.target_actor == engine.Player);
        // Scanned on the way in, it showed its type; the marker's next wreck shows it only once scanned.
        Assert.True(Play(() => marker.itsWrack != null, 120f));
        Assert.True(!marker.TrueIcon.enabled || marker.itsWrack.isScaned);
    }

    [Fact]
    public void AfterAPrestigeATokensWreckPaysTokens()
    {
        // A player past the first prestige (the highest level then kept), back on level 12, whose
        // groups carry tokens loot: the wreck keeps its type only with a reward of 1 or more.
        StartFromSave(save =>
        {
            save.WorldLevel = 12;
            save.TotalStats.Add(ActorStatistics.Items.Prestiges, 1);
            save.TotalStats.Add(ActorStatistics.Items.MaxLevel, 24);
        });
        engine = Engine.Instance;
        double gained;
        Wreck wreck = PullInAWreckOf(Wreck.Types.Tokens, out gained);
        double tokens = engine.Player.Tokens.Get();
        double reward = Private<double>(wreck, "RewardSize");
        Assert.True(reward >= 1);
        // Pulled in, it is collected: its reward arrives as tokens.
        Assert.True(RunUntil(() => engine.Player.Tokens.Get() >= tokens + reward, 15f));
        Assert.True(Stat(ActorStatistics.Items.WracksGained) > gained);
        Assert.DoesNotContain(WrackInfoMarker.Markers, m => m.itsWrack == wreck);
    }

    /// <summary>
    /// Plays until a kill leaves a wreck of that loot and a tap on its marker pulls it in; gives
    /// the wreck and the wrecks gained before the tap.
    /// </summary>
    Wreck PullInAWreckOf(Wreck.Types loot, out double gained)
    {
        List<Wreck> left = new List<Wreck>();
        HashSet<Enemy> watched = new HashSet<Enemy>();
        Wreck wreck = null;
        gained = 0;
        for (int attempt = 0; attempt < 10 && wreck == null; attempt++)
        {
            WrackInfoMarker marker = null;
            Assert.True(Play(() =>
            {
                foreach (Enemy enemy in LiveEnemies().Where(e => watched.Add(e)))
                {
                    WatchLoot(enemy, loot, watched, left);
                }
                marker = TappableMarker(loot, left);
                return marker != null;
            }, 300f));
            Wreck candidate = marker.itsWrack;
            double touched = Stat(ActorStatistics.Items.WracksToched);
            gained = Stat(ActorStatistics.Items.WracksGained);
            GameHost.Tap(GameHost.ScreenPoint(marker.gameObject), 0f);
            // Whatever is on top there takes the tap (a panel, a prompt, another marker): then try
            // again.
            if (Stat(ActorStatistics.Items.WracksToched) == touched + 1 && candidate.Tracked)
            {
                wreck = candidate;
            }
        }
        Assert.NotNull(wreck);
        return wreck;
    }

    /// <summary>
    /// Until the pooled enemy leaves, watches it: if it dies carrying that loot, adds the wreck of
    /// that loot found where its ship was (null if there is none).
    /// </summary>
    void WatchLoot(Enemy enemy, Wreck.Types loot, HashSet<Enemy> watched, List<Wreck> left)
    {
        UnityEngine.Events.UnityAction<int> handler = null;
        handler = ev =>
        {
            if (ev == (int)Enemy.EventTypes.Died && engine.CurrentState == Engine.JourneyStates.Battle && enemy.Root.GetComponent<EnemyDespawn>().LootType == loot)
            {
                Vector3 at = enemy.Root.transform.position;
                left.Add(UnityEngine.Object.FindObjectsOfType<Wreck>().FirstOrDefault(w => (w.transform.position - at).magnitude < 0.01f && w.Type == loot));
            }
            enemy.dispatcher.RemoveListener(handler);
            watched.Remove(enemy);
        };
        enemy.dispatcher.AddListener(handler);
    }

    /// <summary>
    /// The marker of one of these wrecks, still of that loot, on screen, if it is out for a while
    /// yet, away from the ship, early in a level's battle (whether it is on top is up to the tap).
    /// </summary>
    WrackInfoMarker TappableMarker(Wreck.Types loot, List<Wreck> wrecks)
    {
        if (engine.CurrentState != Engine.JourneyStates.Battle || engine.world.GetCurrentLevel().Progress > 14)
        {
            return null;
        }
        return WrackInfoMarker.Markers.FirstOrDefault(m =>
        {
            Vector2 point = GameHost.ScreenPoint(m.gameObject);
            return wrecks.Contains(m.itsWrack) && m.itsWrack.Type == loot
                && m.itsWrack.TimeTillDestroyCurrent > 2f && m.itsWrack.TimeTillDestroyCurrent < 9.5f
                && (m.itsWrack.transform.position - engine.Player.Root.transform.position).magnitude > 25f
                && point.x > 50f && point.x < 1030f && point.y > 300f && point.y < 1600f;
        });
    }
}
