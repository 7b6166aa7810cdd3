using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Combat: waves from the level table, kills for money, the formation's cash drop, damage
/// and death; then the rules under them (what each kind of hit takes, the spawn queue).</summary>
public class CombatTests
{
    /// <summary>A new run of level 1, waited until the plane has dropped into game time (the
    /// first unit comes 3 s later: delayFirstEnemy 2, then the handler's interval 1).</summary>
    static void Play()
    {
        Game.Start();
        UnityEngine.Random.InitState(1);
        MainManagerScript.Instance.seenIntro = true;
        Game.Wait(0.8f);
        MainManagerScript.Instance.StartGame();
        Game.Wait(5.7f);
    }

    static bool WaitFor(Func<bool> done, float seconds)
    {
        for (float t = 0f; t < seconds && !done(); t += 0.01f) Game.Wait(0.01f);
        return done();
    }

    static int Health { get { return MainManagerScript.Instance.PlayerHealth; } }
    static Transform Plane { get { return PlayerScript.Instance.transform; } }
    static EnemyAmmunitionManager Shots { get { return EnemyAmmunitionManager.Instance; } }

    /// <summary>A pooled shot put where the plane is, as if it had flown there.</summary>
    static T At<T>(List<T> pool, Transform target) where T : Component
    {
        T shot = pool[0];
        pool.RemoveAt(0);
        shot.transform.position = target.position;
        return shot;
    }

    /// <summary>An enemy of the handler's table in play, facing down, holding the given place.</summary>
    static EnemyClassScript Enemy(int number, Vector3 position)
    {
        GameObject go = (GameObject)Object.Instantiate(EnemyHandlerScript.instance.enemyType[number - 1]);
        go.transform.parent = EnemyHandlerScript.instance.transform;
        go.transform.localScale = Vector3.one;
        go.transform.position = position;
        go.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
        EnemyClassScript enemy = go.GetComponent<EnemyClassScript>();
        enemy.startPos = enemy.endPos = go.transform.localPosition;
        enemy.b_ingame = true;
        return enemy;
    }

    /// <summary>A formation of the handler's table sent in from the given side, its random draws
    /// starting from the first seed for which firstDraw holds.</summary>
    static EnemyClassScript Formation(int number, ForceSide side, Func<bool> firstDraw)
    {
        GameObject go = (GameObject)Object.Instantiate(EnemyHandlerScript.instance.enemyType[number - 1]);
        go.transform.parent = EnemyHandlerScript.instance.transform;
        EnemyClassScript formation = go.GetComponent<EnemyClassScript>();
        formation.side = side;
        int seed = 0;
        do UnityEngine.Random.InitState(++seed); while (!firstDraw());
        UnityEngine.Random.InitState(seed);
        formation.EngageBattle();
        return formation;
    }

    [Fact]
    public void AWaveFromTheLevelTableEntersMovesDownAndShoots()
    {
        Play();
        Assert.True(WaitFor(() => EnemyHandlerScript.instance.spawednEnemies == 1, 3.2f));
        EnemyClassScript first = EnemyHandlerScript.instance.currentAvailableEnemies[0];
        Assert.StartsWith("EnemyType1", first.name);
        float y = first.transform.position.y;
        Game.Wait(0.3f);
        Assert.True(first.transform.position.y < y);
        Assert.True(Game.Shows("sprite Body: Type1Tex"));
        Assert.True(Game.Shows("audio EnemyType1(Clone): EnemyEngine"));

        Assert.True(WaitFor(() => Array.Exists(Object.FindObjectsOfType<EnemyBulletScript>(), b => b.inGame), 4f));
        Assert.Contains(EnemyHandlerScript.instance.currentAvailableEnemies, e => e.name.StartsWith("EnemyType2"));
    }

    [Fact]
    public void BulletsFromThePlaneUnderAnEnemyKillItForItsScoreValue()
    {
        Play();
        Assert.True(WaitFor(() => EnemyHandlerScript.instance.spawednEnemies == 1, 3.2f));
        EnemyClassScript enemy = EnemyHandlerScript.instance.currentAvailableEnemies[0];
        Game.Do("down Mouse0");
        Assert.True(WaitFor(() =>
        {
            if (enemy != null) Plane.position = new Vector3(enemy.transform.position.x, Plane.position.y, 0f);
            return enemy == null;
        }, 2f));
        Game.Do("up Mouse0");

        Assert.Equal(1, ScoreManagerScript.Instance.currentenemiesKilled);
        Assert.True(Game.Shows("label ScoreLabel: $ . 6"));
        Assert.Equal(100, Health);
    }

    [Fact]
    public void TheLastMemberOfAFormationLeavesACashDropThePlaneCollectsForAHundred()
    {
        Play();
        Assert.True(WaitFor(() => EnemyHandlerScript.instance.spawednEnemies == 3, 7f));
        EnemyClassScript formation = EnemyHandlerScript.instance.currentAvailableEnemies.Find(e => e.isFormationParent);
        Assert.StartsWith("EnemyTypeFormation1", formation.name);
        Game.Wait(1f);
        Assert.Equal(5, formation.myFormationMembers.Count);
        Assert.All(formation.myFormationMembers, m => Assert.True(m.b_ingame));

        foreach (EnemyClassScript member in formation.myFormationMembers.ToArray()) member.KillMe();
        CashDrop drop = Object.FindObjectOfType<CashDrop>();
        Assert.NotNull(drop);
        Game.Wait(0.01f);
        Assert.True(formation == null);
        int money = ScoreManagerScript.Instance.Currency;
        Plane.position = drop.transform.position;
        Game.Wait(0.3f);
        Assert.Equal(1, ScoreManagerScript.Instance.currentDropsCollected);
        Assert.Equal(money + 100, ScoreManagerScript.Instance.Currency);
        Assert.True(drop == null);
    }

    /// <summary>Below 16 health one side of the plane smokes; a hit at 2 is clamped to 0, the
    /// plane falls burning, the game is over and the ScoreEnd scene follows.</summary>
    [Fact]
    public void HitsSmokeThePlaneBelowSixteenAndAtZeroItFallsIntoGameOverAndScoreEnd()
    {
        Play();
        GameObject left = Plane.Find("DamagedParticleLeft").gameObject, right = Plane.Find("DamagedParticleRight").gameObject;
        MainManagerScript.Instance.PlayerHealth = 17;
        At(Shots.enemyBulletsList, Plane).FireBullet();
        Game.Wait(0.01f);
        Assert.Equal(14, Health);
        Assert.True(left.activeSelf ^ right.activeSelf);
        Assert.Equal(0.86f, GameObject.Find("HealthFill").GetComponent<UISprite>().fillAmount, 2);

        MainManagerScript.Instance.PlayerHealth = 2;
        At(Shots.enemyBallProjectileList, Plane).FireBullet();
        Game.Wait(0.01f);
        Assert.Equal(0, Health);
        Assert.Equal(gameState.GameOver, MainManagerScript.Instance.currentGameState);
        Assert.NotNull(GameObject.Find("KilledParticles"));
        Assert.False(left.activeSelf || right.activeSelf);
        float x = Plane.localPosition.x;
        Game.Wait(1f);
        Assert.True(Math.Abs(Plane.localPosition.x) > Math.Abs(x) + 100f);

        Assert.True(WaitFor(() => Application.loadedLevelName == "ScoreEnd", 5f));
    }

    /// <summary>Each enemy shot takes 3 and is used up; touching an enemy's body takes 10; the
    /// laser takes 5 when it meets the plane, then 1 each 0.1 s until the plane leaves it; the
    /// plane's own shots crossing the beam take nothing.</summary>
    [Fact]
    public void EachEnemyShotTakesThreeABodyTenAndTheLaserFiveThenOneATenthOfASecond()
    {
        Play();
        At(Shots.enemyBulletsList, Plane).FireBullet();
        Game.Wait(0.01f);
        EnemyMissleScript missile = At(Shots.enemyMisslesList, Plane);
        missile.FireMissle();
        Game.Wait(0.01f);
        EnemyMineScript mine = At(Shots.enemyMinesList, Plane);
        mine.DeployMine();
        Game.Wait(0.01f);
        At(Shots.enemyBallProjectileList, Plane).FireBullet();
        Game.Wait(0.01f);
        Assert.Equal(88, Health);
        Assert.Contains(missile, Shots.enemyMisslesList);
        Assert.Contains(mine, Shots.enemyMinesList);

        EnemyClassScript body = Enemy(3, Plane.position);
        Game.Wait(0.01f);
        Assert.Equal(78, Health);
        Assert.True(body == null);

        Type8EnemyScript laserShip = (Type8EnemyScript)Enemy(8, Plane.position + new Vector3(0f, 1f, 0f));
        laserShip.b_ingame = false;
        laserShip.myLaser.EmitLaser();
        Game.Wait(2.05f);
        Assert.Equal(73, Health);
        Assert.True(Game.Shows("sprite BeamSprite: LaserBeamTex"));
        Game.Wait(0.3f);
        Assert.InRange(Health, 70, 71);
        Plane.position += new Vector3(1f, 0f, 0f);
        int left = Health;
        Game.Wait(0.3f);
        Assert.Equal(left, Health);
        At(AmmunitionManager.Instance.playerBulletsList, laserShip.myLaser.transform);
        Game.Wait(0.3f);
        Assert.Equal(left, Health);
    }

    /// <summary>A bullet takes 30 (and pays 1), a missile 80 (pays 2; the blocker pays 5 for it);
    /// a mine takes 20 from a bullet and 50 from a missile; the bomb kills whatever it reaches.</summary>
    [Fact]
    public void ThePlanesShotsTakeHealthByKindAndPayForEachHit()
    {
        Play();
        AmmunitionManager ammunition = AmmunitionManager.Instance;
        EnemyClassScript fighter = Enemy(2, new Vector3(-1f, 10.5f, 0f)), blocker = Enemy(3, new Vector3(1f, 10.5f, 0f));
        At(ammunition.playerBulletsList, fighter.transform);
        At(ammunition.playerMisslesList, blocker.transform).FireMissle(true);
        Game.Wait(0.01f);
        Assert.Equal(20, fighter.health);
        Assert.Equal(320, blocker.health);
        Assert.Equal(6, ScoreManagerScript.Instance.Currency);
        At(ammunition.playerMisslesList, fighter.transform).FireMissle(true);
        Game.Wait(0.01f);
        Assert.True(fighter == null);
        Assert.Equal(6 + 2 + 10, ScoreManagerScript.Instance.Currency);

        EnemyMineScript mine = At(Shots.enemyMinesList, blocker.transform);
        mine.transform.position = new Vector3(0f, 10.5f, 0f);
        mine.DeployMine();
        At(ammunition.playerBulletsList, mine.transform);
        Game.Wait(0.01f);
        At(ammunition.playerMisslesList, mine.transform).FireMissle(true);
        Game.Wait(0.01f);
        Assert.Equal(30, mine.health);
        Assert.True(mine.inGame);

        Game.Press("Space");
        Game.Wait(0.4f);
        Assert.True(blocker == null);
        Assert.False(mine.inGame);
    }

    /// <summary>A mine destroyed once and drawn again from the pool takes five bullets again.</summary>
    [Fact]
    public void AMineDrawnAgainFromThePoolHasItsFullHealth()
    {
        Play();
        AmmunitionManager ammunition = AmmunitionManager.Instance;
        EnemyMineScript mine = Shots.enemyMinesList[0];
        for (int run = 0; run < 2; run++)
        {
            Shots.enemyMinesList.Remove(mine);
            mine.transform.position = new Vector3(0f, 10.5f, 0f);
            mine.DeployMine();
            At(ammunition.playerBulletsList, mine.transform);
            Game.Wait(0.01f);
            Assert.Equal(80, mine.health);
            At(ammunition.playerMisslesList, mine.transform).FireMissle(true);
            Game.Wait(0.01f);
            At(ammunition.playerMisslesList, mine.transform).FireMissle(true);
            Game.Wait(0.01f);
            Assert.False(mine.inGame);
            Assert.Contains(mine, Shots.enemyMinesList);
        }
    }

    /// <summary>A fighter (type 2) sent in again, during its climb or once it dives, flies in from
    /// its new start, then pauses, fires and climbs for 2 s before it dives, as on its first run.</summary>
    [Fact]
    public void AFighterSentInAgainFliesInThenPausesAndClimbsAsOnItsFirstRun()
    {
        Play();
        EnemyClassScript fighter = Enemy(2, new Vector3(0f, 12f, 0f));
        fighter.EngageBattle();
        Game.Wait(1.5f);
        fighter.EngageBattle();
        Game.Wait(0.05f);
        Assert.True(fighter.transform.localPosition.y > 50f);

        Assert.True(WaitFor(() => fighter.transform.localPosition.y < -400f, 5f));
        fighter.EngageBattle();
        Game.Wait(1.6f);
        Assert.True(fighter != null);
        Assert.InRange(fighter.transform.localPosition.y, -200f, -100f);
    }

    /// <summary>A kamikaze row (type 7) from left of the middle bends right, toward the middle.</summary>
    [Fact]
    public void AKamikazeRowLeftOfTheMiddleBendsTowardIt()
    {
        Play();
        EnemyClassScript row = Formation(15, ForceSide.Center, () => UnityEngine.Random.Range(-300, 300) < -100);
        EnemyClassScript first = row.myFormationMembers[0];
        Game.Wait(0.2f);
        float x = first.transform.localPosition.x;
        Assert.True(x < -100f);
        Game.Wait(3f);
        Assert.True(first.transform.localPosition.x > x);
    }

    /// <summary>A row of turret craft (type 10) sent from the right steps 200 left, toward the
    /// middle, for each member, whether its side is Right or drawn for None.</summary>
    [Fact]
    public void ARowOfTurretCraftFromTheRightStepsTowardTheMiddle()
    {
        Play();
        EnemyClassScript row = Formation(16, ForceSide.None, () => UnityEngine.Random.Range(0, 3) == 2);
        Game.Wait(1.1f);
        Vector3 first = row.myFormationMembers[0].transform.localPosition, second = row.myFormationMembers[1].transform.localPosition;
        Assert.True(first.x >= 500f);
        Assert.Equal(first.x - 200f, second.x, 1);
    }

    /// <summary>A gunship (type 9) arriving while the enemy bullets are all taken still fires its
    /// ball, and after its pause takes its next leg, 100 lower.</summary>
    [Fact]
    public void AGunshipWithNoBulletsPooledFiresItsBallAndMovesOn()
    {
        Play();
        EnemyClassScript gunship = Enemy(9, new Vector3(0f, 12f, 0f));
        int balls = Shots.enemyBallProjectileList.Count;
        gunship.EngageBattle();
        Assert.True(WaitFor(() =>
        {
            Shots.enemyBulletsList.Clear();
            return Shots.enemyBallProjectileList.Count < balls;
        }, 2f));
        Game.Wait(2f);
        Assert.True(gunship.transform.localPosition.y < -5f);
    }

    /// <summary>Each queued unit goes out when the counter runs out, the counter then restarting
    /// at that unit's own delay; every table is parallel and names only prefabs that exist.</summary>
    [Fact]
    public void TheHandlerSendsTheTableInOrderEachUnitItsDelayAfterThePrevious()
    {
        Play();
        LevelClassScript table = LevelManagerScript.Instance.myLevels[0];
        EnemyHandlerScript handler = EnemyHandlerScript.instance;
        List<float> sent = new List<float>();
        for (int i = 0; i < 4; i++)
        {
            Assert.True(WaitFor(() => handler.spawednEnemies > i, 4f));
            sent.Add(Time.time);
            Assert.StartsWith(handler.enemyType[table.enemyType[i] - 1].name + "(", handler.currentAvailableEnemies[handler.currentAvailableEnemies.Count - 1].name);
            Assert.Equal(table.enemyType.Length - i - 1, handler.enemyIndexToSpawnList.Count);
        }
        for (int i = 1; i < 4; i++) Assert.Equal(table.timeToNextSpawn[i - 1], sent[i] - sent[i - 1], 1);

        foreach (LevelClassScript level in LevelManagerScript.Instance.myLevels)
        {
            Assert.Equal(level.enemyType.Length, level.Side.Length);
            Assert.Equal(level.enemyType.Length, level.timeToNextSpawn.Length);
            Assert.All(level.enemyType, n => Assert.NotNull(handler.enemyType[n - 1]));
        }
    }

    /// <summary>The two explosion lights are pooled at the start: each request moves a free one
    /// to the explosion, and a light is free again once its flash (0.2 s) is over.</summary>
    [Fact]
    public void ExplosionsTakeTheirLightsFromThePoolAndEachLightReturnsAfterItsFlash()
    {
        Play();
        Transform first = GameObject.Find("ExplosionLight1").transform, second = GameObject.Find("ExplosionLight2").transform;
        Vector3 a = new Vector3(-1f, 10f, 0f), b = new Vector3(1f, 10f, 0f), c = new Vector3(0f, 10.5f, 0f);
        LightManager.Instance.GetLight(a);
        LightManager.Instance.GetLight(b);
        LightManager.Instance.GetLight(c);
        Assert.Equal(a, first.position);
        Assert.Equal(b, second.position);
        Game.Wait(0.3f);
        LightManager.Instance.GetLight(c);
        Assert.Equal(c, first.position);
    }

    /// <summary>With a single prefab of a kind assigned, a pool that runs low still grows, and
    /// the next request plays one of the new copies.</summary>
    [Theory]
    [InlineData(ParticleType.SmallExplosion, "smallExplosionPrefabs")]
    [InlineData(ParticleType.LargeExplosion, "largeExplosionPrefabs")]
    [InlineData(ParticleType.Pow, "powExplosionPrefabs")]
    [InlineData(ParticleType.Smoke, "smokeParticlePrefabs")]
    [InlineData(ParticleType.Spark, "sparkParticlePrefabs")]
    public void AnEffectPoolWithOnePrefabGrowsWhenItRunsLow(ParticleType type, string prefabs)
    {
        Play();
        Func<ParticleScript[]> effects = () => Array.FindAll(Object.FindObjectsOfType<ParticleScript>(), p => p.myParticleType == type);
        Build.Set(ParticleManager.Instance, prefabs, new[] { effects()[0].gameObject });
        int pooled = effects().Length;
        for (int i = 0; i < 20 && effects().Length == pooled; i++) ParticleManager.Instance.GetExplosionParticle(type, Plane.position, false);
        Assert.True(effects().Length > pooled);
        Vector3 at = new Vector3(0.5f, 10.5f, 0f);
        ParticleManager.Instance.GetExplosionParticle(type, at, false);
        Assert.Contains(effects(), p => p.transform.position.x == at.x);
    }

    /// <summary>A homing missile flies straight for 0.3 s, then turns toward its target (here an
    /// enemy 2.5 above it, a little to the right); one fired with no target, that misses
    /// everything, returns to the pool when its 3 s of life are over.</summary>
    [Fact]
    public void AHomingMissileTurnsTowardItsTargetAndOneThatMissesReturnsAfterItsLifetime()
    {
        Play();
        List<MissileScriptHoming> homing = AmmunitionManager.Instance.playerHomingList;
        MissileScriptHoming astray = At(homing, Plane);
        astray.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
        astray.FireMissle(true);

        Assert.True(WaitFor(() => EnemyHandlerScript.instance.currentAvailableEnemies.Count == 1, 3.2f));
        Transform target = EnemyHandlerScript.instance.currentAvailableEnemies[0].transform;
        Game.Wait(0.2f);
        MissileScriptHoming missile = At(homing, target);
        missile.transform.position = target.position + new Vector3(-0.5f, -2.5f, 0f);
        missile.transform.rotation = Quaternion.identity;
        missile.FireMissle(false);
        Game.Wait(0.4f);
        Assert.True(missile.transform.up.x > 0.1f);

        Assert.True(astray.inGame);
        Game.Wait(3f);
        Assert.False(astray.inGame);
        Assert.Contains(astray, homing);
    }
}
