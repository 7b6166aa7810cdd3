using UnityEngine;
using Xunit;

/// <summary>The level scenes: the boot and setup chain, flying, the gun, the bomb; then the rules
/// under them (which level table a level plays, the upgrades' fire interval and bomb cooldown).</summary>
public class LevelTests
{
    /// <summary>A new run started from the main menu (what the loading screen calls at its end),
    /// at the given level; with steer, waited until the plane has dropped and can be flown.</summary>
    static void Play(bool steer, int level = 1, int turrets = 2)
    {
        Game.Start();
        Random.InitState(1);
        MainManagerScript.Instance.seenIntro = true;
        Game.Wait(0.8f);
        MainManagerScript.Instance.PlayerHealth = 100;
        Build.Set(MainManagerScript.Instance, "currentLevel", level);
        MainManagerScript.Instance.StartGame();
        Game.Wait(0.01f);
        PrimaryWeaponScript.instance.numberOfTurrets = turrets;
        Game.Wait(steer ? 5.7f : 0.01f);
    }

    static UISprite Sprite(string name) { return GameObject.Find(name).GetComponent<UISprite>(); }

    static float X { get { return PlayerScript.Instance.transform.localPosition.x; } }

    [Fact]
    public void StartBootsTheDayLevelIntroThenDropsThePlaneIntoGameTimeWithTheHudAndMusic()
    {
        Game.Menu();
        Game.Click("StartButton");
        Game.Wait(1.2f);
        Assert.Equal("Level1Dag", Application.loadedLevelName);
        Assert.Equal(gameState.Intro, MainManagerScript.Instance.currentGameState);
        Assert.True(Game.Shows("label ScoreLabel: $ . 0"));
        Assert.True(Game.Shows("sprite Ready: ready"));
        Assert.True(Game.Shows("audio ThrusterSpeaker: ReadySteadyGoBeep"));
        Assert.Equal(0f, Sprite("HealthFill").fillAmount);
        Assert.False(PlayerScript.Instance.isPlayerAbleToSteer);

        Game.Wait(6f);
        Assert.Equal(gameState.GameTime, MainManagerScript.Instance.currentGameState);
        Assert.True(PlayerScript.Instance.isPlayerAbleToSteer);
        Assert.Equal(Vector3.zero, GameObject.Find("HealthBar").transform.localPosition);
        Assert.True(Game.Shows("audio GameMusicSpeaker: DayLevelMusic"));
        Assert.True(Game.Shows("sprite BombGreen"));
    }

    [Fact]
    public void KeysFlyThePlaneTiltingItsSpriteAndTheAnchorsStopItAtTheEdges()
    {
        Play(true);
        Game.Do("down D");
        Game.Wait(0.3f);
        Assert.InRange(X, 50f, 400f);
        Assert.StartsWith("PlayerTexR", Sprite("Airplane").spriteName);
        Game.Wait(1.2f);
        Game.Do("up D");
        Assert.Equal(930f, X);
        Game.Do("down A");
        Game.Wait(2f);
        Game.Do("up A");
        Assert.Equal(-930f, X);
        Assert.Equal("PlayerTexL4", Sprite("Airplane").spriteName);
    }

    [Fact]
    public void ShootFiresBulletsFromAlternatingTurretsWithFlaresShellsAndMissilesThatReturnToThePools()
    {
        Play(true);
        Game.Do("down Mouse0");
        Game.Wait(0.01f);
        BulletScript first = System.Array.Find(Object.FindObjectsOfType<BulletScript>(), b => b.inGame);
        Assert.Equal(BulletScript.Side.Left, first.bulletSide);
        Assert.True(Sprite("FlareLeft").alpha > 0f);
        Assert.True(GameObject.Find("ShellEmitterLeft").GetComponent<ParticleSystem>().enableEmission);
        Assert.Equal(14, AmmunitionManager.Instance.playerMisslesList.Count);
        Game.Wait(0.2f);
        Game.Do("up Mouse0");
        Assert.Equal(48, AmmunitionManager.Instance.playerBulletsList.Count);
        Assert.Contains(Object.FindObjectsOfType<BulletScript>(), b => b.inGame && b.bulletSide == BulletScript.Side.Right);
        Assert.True(first.transform.position.y > 9.5f);

        Game.Wait(2f);
        Assert.Equal(50, AmmunitionManager.Instance.playerBulletsList.Count);
        Assert.Equal(16, AmmunitionManager.Instance.playerMisslesList.Count);
    }

    /// <summary>With one turret in use, both the left and the right shot leave from the centre.</summary>
    [Fact]
    public void WithOneTurretBothSidesFireFromTheCentre()
    {
        Play(true, turrets: 1);
        Game.Do("down Mouse0");
        Game.Wait(0.2f);
        Game.Do("up Mouse0");
        float centre = GameObject.Find("TurretCenter").transform.position.x;
        Assert.Contains(Object.FindObjectsOfType<BulletScript>(), b => b.inGame && b.bulletSide == BulletScript.Side.Right && b.transform.position.x == centre);
    }

    [Fact]
    public void SpaceDropsTheBombWithShockwaveFlashAndShakeAndTheGaugeRefillsBeforeTheNextOne()
    {
        Play(true);
        Vector3 camera = GameObject.Find("Game Camera").transform.position;
        Game.Press("Space");
        Assert.True(GameObject.Find("PlayerBomb").GetComponent<SphereCollider>().enabled);
        Assert.NotNull(GameObject.Find("ShockWave"));
        Assert.NotNull(GameObject.Find("FlashPlane"));
        Game.Wait(0.05f);
        Assert.NotEqual(camera, GameObject.Find("Game Camera").transform.position);
        Assert.True(Game.Shows("sprite BombRed"));
        Assert.False(Game.Shows("sprite BombGreen"));

        Game.Wait(1f);
        Assert.InRange(Sprite("BombRed").fillAmount, 0.02f, 0.03f);
        Assert.False(GameObject.Find("PlayerBomb").GetComponent<SphereCollider>().enabled);
        Game.Press("Space");
        Assert.False(GameObject.Find("PlayerBomb").GetComponent<SphereCollider>().enabled);
        Assert.True(Sprite("BombRed").fillAmount > 0.02f);
    }

    /// <summary>Level N plays table N, even levels at night (the night keeps its LUT, the day
    /// takes one of three); past 23 the last three tables repeat (24 plays 20's, 25 21's...).</summary>
    [Theory]
    [InlineData(2, 1, "Level2Natt", "NightLUT")]
    [InlineData(25, 21, "Level1Dag", "Day1LUT")]
    public void LevelPlaysItsTableInItsSceneAndPastTwentyThreeTheLastThreeRepeat(int level, int table, string scene, string lut)
    {
        Play(false, level);
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Equal(lut, Object.FindObjectOfType<AmplifyColorEffect>().LutTexture.name);
        Assert.Equal(LevelManagerScript.Instance.myLevels[table].enemyType, EnemyHandlerScript.instance.enemyIndexToSpawnList.ToArray());
    }

    /// <summary>At night every leg of the taxi-in follows the night points (here a route whose
    /// last point lies off the day route).</summary>
    [Fact]
    public void AtNightTheTaxiInFollowsTheNightPointsOnEveryLeg()
    {
        Play(false, 2);
        Build.Set(PlayerScript.Instance, "taxInPositionNight", new[] { new Vector3(-250f, -760f, 0f), new Vector3(0f, -560f, 0f), new Vector3(250f, -350f, 0f) });
        Game.Wait(3f);
        Assert.Equal(250f, X);
    }

    /// <summary>The gun level takes the fire interval from 0.15 s toward 0.04 s, the bomb level the
    /// cooldown from 40 s toward 10 s (both reached at level 11).</summary>
    [Fact]
    public void UpgradeLevelsShortenTheFireIntervalAndTheBombCooldown()
    {
        Play(true);
        Game.Do("down Mouse0");
        Game.Wait(0.2f);
        Game.Do("up Mouse0");
        Assert.Equal(48, AmmunitionManager.Instance.playerBulletsList.Count);
        Game.Press("Space");
        Game.Wait(0.4f);
        Assert.InRange(Sprite("BombRed").fillAmount, 0.4f / 40f - 0.001f, 0.4f / 40f + 0.001f);

        LevelManagerScript.Instance.playerMachinegunLevel = 11;
        LevelManagerScript.Instance.playerBombLevel = 11;
        PlayerScript.Instance.SetUpPlayerVariables();
        Game.Wait(0.01f);
        Assert.InRange(Sprite("BombRed").fillAmount, 0.41f / 10f - 0.002f, 0.41f / 10f + 0.002f);
        Game.Do("down Mouse0");
        Game.Wait(0.2f);
        Game.Do("up Mouse0");
        Assert.Equal(45, AmmunitionManager.Instance.playerBulletsList.Count);
    }
}
