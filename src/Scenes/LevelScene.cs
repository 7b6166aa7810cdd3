using UnityEngine;

/// <summary>
/// The level scenes Level1Dag (day) and Level2Natt (night): one builder. The scripts pick day or
/// night themselves (GameScript's LUT and atlas materials, the player's tax-in points and shell
/// colour, the weapon flares, the shadow mesh). Local values are NGUI pixels under the UI root,
/// whose scale 2/1080 at world y 10 puts the 1920 x 1080 play area at world y 9 to 11.
/// Objects come into the scene in creation order (the Script Execution Order).
/// </summary>
public static partial class LevelScene
{
    /// <summary>The level's key objects, for the other LevelScene parts.</summary>
    static GameObject uiRoot;
    static GameObject mainCamera, gameCamera;
    static Transform topLeftAnchor, bottomRightAnchor;
    static GameScript game;
    static PlayerScript player;
    static EnemyHandlerScript enemyHandler;
    static AmmunitionManager ammunition;
    static EnemyAmmunitionManager enemyAmmunition;
    static ParticleManager particles;
    static CashDropManager cashDrops;

    public static void Create()
    {
        game = Build.Add<GameScript>(Build.Go("GameManager"));
        Cameras();

        uiRoot = Build.Go("UI Root", null, 0f, 10f);
        uiRoot.transform.localScale = Vector3.one * (2f / 1080f);
        topLeftAnchor = Build.Go("TopLeftAnchor", uiRoot, -960f, 540f).transform;
        bottomRightAnchor = Build.Go("BottomRightAnchor", uiRoot, 960f, -540f).transform;
        game.topLeftAnchor = topLeftAnchor;
        game.bottomRightAnchor = bottomRightAnchor;

        Hud();
        ReadySteadyGo();
        player = Player(uiRoot);
        Enemies();
        Pools();
        Surroundings();

        Build.Set(game, "slutspel", Slutspel(uiRoot));
        Build.Set(game, "bonusObject", bonusHud);
        Build.Set(game, "bonusScoreLabel", bonusHudLabel);
        Build.Set(game, "outPosBonusObject", new Vector2(0f, 800f));
        Build.Set(game, "inPosBonusObject", new Vector2(0f, 380f));
        Timings();
    }

    /// <summary>The level's length and the intro: the drop comes introTime after the setup
    /// chain (the Ready-Steady-Go sound 3 s before it), the music delayTimerThruster after it.</summary>
    static void Timings()
    {
        Build.Set(game, "gameTime", 60f);
        Build.Set(game, "delayFirstEnemy", 2f);
        Build.Set(game, "slutspelTime", 15f);
        game.introTime = 3f;
        Build.Set(game, "delayTimerThruster", 2f);
    }

    /// <summary>The main camera with the colour grading (the three day LUTs; the night keeps the
    /// assigned one) and the game camera; both shake.</summary>
    static void Cameras()
    {
        mainCamera = Build.Go("Main Camera");
        mainCamera.transform.localPosition = new Vector3(0f, 10f, -10f);
        AmplifyColorEffect grading = Build.Add<AmplifyColorEffect>(mainCamera);
        grading.LutTexture = new Texture2D("NightLUT");
        Build.Set(game, "amplifyColorScript", grading);
        Build.Set(game, "day1LUT", new Texture2D("Day1LUT"));
        Build.Set(game, "day2LUT", new Texture2D("Day2LUT"));
        Build.Set(game, "day3LUT", new Texture2D("Day3LUT"));
        Build.Set(Build.Add<CameraShake>(mainCamera), "localShakeFactor", 1f);

        gameCamera = Build.Go("Game Camera");
        gameCamera.transform.localPosition = new Vector3(0f, 10f, -5f);
        CameraShake shake = Build.Add<CameraShake>(gameCamera);
        Build.Set(shake, "localShakeFactor", 1f);
        Build.Set(shake, "isGameCamera", true);

        Build.Set(game, "atlasMisc01", Atlas("AtlasMisc01"));
        Build.Set(game, "atlasMisc02", Atlas("AtlasMisc02"));
        Build.Set(game, "dayMaterial01", new Material("DayMaterial01"));
        Build.Set(game, "dayMaterial02", new Material("DayMaterial02"));
        Build.Set(game, "nightMaterial01", new Material("NightMaterial01"));
        Build.Set(game, "nightMaterial02", new Material("NightMaterial02"));
    }

    /// <summary>An NGUI atlas: an asset (a prefab) whose material the scripts swap.</summary>
    static UIAtlas Atlas(string name)
    {
        return Build.Add<UIAtlas>(Build.Prefab(name));
    }

    /// <summary>The health dial with the bomb gauge (slides in from the left) and the money panel
    /// (slides down from the top). Their in positions are 0; the children sit at the corners.</summary>
    static void Hud()
    {
        GameObject health = Build.Go("HealthBar", uiRoot);
        GameObject dial = Build.Go("HealthDial", health, -820f, -400f);
        Build.Sprite(dial, "HealthDialBack", "healthDial");
        UISprite fill = Build.Sprite(dial, "HealthFill", "healthFill");
        Transform pointer = Build.Sprite(dial, "FillPointer", "healthPointer").transform;
        Build.Set(game, "healthBarObject", health);
        Build.Set(game, "healthFill", fill);
        Build.Set(game, "fillPointer", pointer);
        Build.Set(game, "outPosHealthBarObject", new Vector2(-500f, 0f));

        GameObject gauge = Build.Go("BombGauge", health, -640f, -460f);
        GUIBombScript bomb = Build.Add<GUIBombScript>(gauge);
        Build.Set(bomb, "bombSpriteRed", Build.Sprite(gauge, "BombRed", "bombRed"));
        Build.Set(bomb, "bombSpriteGreen", Build.Sprite(gauge, "BombGreen", "bombGreen"));

        GameObject score = Build.Go("ScorePanel", uiRoot);
        Build.Sprite(score, "ScoreBack", "scorePanel", -760f, 490f);
        Build.Set(game, "scoreObject", score);
        Build.Set(game, "scoreLabel", Build.Label(score, "ScoreLabel", "", -760f, 490f));
        Build.Set(game, "outPosScoreObject", new Vector2(0f, 300f));
    }

    /// <summary>The countdown: each word grows in turn from its Start, then the object turns off.</summary>
    static void ReadySteadyGo()
    {
        GameObject holder = Build.Go("ReadySteadyGo", uiRoot, 0f, 100f);
        ReadySteadyGo countdown = Build.Add<ReadySteadyGo>(holder);
        foreach (string word in new[] { "ready", "steady", "go" })
        {
            GameObject go = Build.Sprite(holder, char.ToUpper(word[0]) + word.Substring(1), word).gameObject;
            go.transform.localScale = Vector3.zero;
            go.SetActive(false);
            Build.Set(countdown, word, go.transform);
        }
    }

    /// <summary>The enemy handler sits at the top edge (enemies fly from 50 above it to three
    /// times its height below), with the enemy prefabs from the combat part.</summary>
    static void Enemies()
    {
        enemyHandler = Build.Add<EnemyHandlerScript>(Build.Go("EnemyHandler", uiRoot, 0f, 540f));
        enemyHandler.TopLeftAnchor = topLeftAnchor;
        enemyHandler.bottomRightAnchor = bottomRightAnchor;
        enemyHandler.enemyInterval = 1f;
        enemyAmmunition = Build.Add<EnemyAmmunitionManager>(Parking("EnemyAmmunitionManager", 5000f, 5000f, uiRoot.transform.localScale));
        EnemyPrefabs.Wire(enemyHandler, enemyAmmunition);
    }

    /// <summary>What the scripts drive around the play area: explosion lights, the night light,
    /// the clouds and the ground's shadow mesh (day or night mesh chosen by its script).</summary>
    static void Surroundings()
    {
        LightManager lights = Build.Add<LightManager>(Build.Go("LightManager"));
        GameObject[] explosionLights = new GameObject[2];
        for (int i = 0; i < explosionLights.Length; i++)
        {
            explosionLights[i] = Build.Go("ExplosionLight" + (i + 1), lights.gameObject);
            Light light = Build.Add<Light>(explosionLights[i]);
            light.intensity = 0f;
            LightController controller = Build.Add<LightController>(explosionLights[i]);
            Build.Set(controller, "myLight", light);
            Build.Set(controller, "duration", 0.2f);
        }
        Build.Set(lights, "explosionsLights", explosionLights);

        GameObject nightLight = Build.Go("NightLight", null, 0f, 10f);
        Build.Add<Light>(nightLight);
        Build.Set(Build.Add<NighLightPauseListner>(nightLight), "myLightAnimator", Build.Add<Animator>(nightLight));

        GameObject clouds = Build.Go("Clouds", null, 0f, 10f);
        Build.Set(Build.Add<CloudAnimatorController>(clouds), "cloudAnimator", Build.Add<Animator>(clouds));

        GameObject shadow = Build.Go("ShadowMesh", null, 0f, 10f);
        ShadowMeshController mesh = Build.Add<ShadowMeshController>(shadow);
        Build.Set(mesh, "meshAnimator", Build.Add<Animator>(shadow));
        foreach (string time in new[] { "day", "night" })
        {
            GameObject go = Build.Go(char.ToUpper(time[0]) + time.Substring(1) + "Mesh", shadow);
            Build.Add<MeshRenderer>(go).material = new Material("shadowMesh" + char.ToUpper(time[0]) + time.Substring(1));
            Build.Set(mesh, time + "Mesh", go);
        }
    }
}
