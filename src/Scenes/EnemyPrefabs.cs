using UnityEngine;

// The enemy prefabs (EnemyHandlerScript.enemyType) and the enemy ammunition prefabs
// (EnemyAmmunitionManager).
public static class EnemyPrefabs
{
    /// <summary>Table slots (level value N reads [N-1]) of the six formation spawners.</summary>
    const int FormationType1 = 11, FormationType2 = 12, FormationType4 = 13,
        FormationType6 = 14, FormationType7 = 15, FormationType10 = 16;

    // Sizes are NGUI pixels: the enemies sit under the handler and the pooled shots under the
    // ammunition manager, both in the UI root; a fired shot keeps that world scale.
    static readonly Color FireStart = new Color(1f, 0.45f, 0.1f, 0f), FireEnd = new Color(1f, 0.85f, 0.4f, 1f);

    public static void Wire(EnemyHandlerScript handler, EnemyAmmunitionManager ammunition)
    {
        GameObject[] table = new GameObject[29];
        table[0] = Type1();
        table[1] = Type2();
        table[2] = Type3();
        table[3] = Type4();
        table[4] = Type5();
        table[5] = Type6();
        table[6] = Type7();
        table[7] = Type8();
        table[8] = Type9();
        table[9] = Type10();
        table[28] = Type29();
        table[FormationType1 - 1] = Formation<FormationSpawnerType1>("EnemyTypeFormation1", table[0], 5);
        table[FormationType2 - 1] = Formation<FormationSpawnerType2>("EnemyTypeFormation2", table[1], 5);
        table[FormationType4 - 1] = Formation<FormationSpawnerType4>("EnemyTypeFormation4", table[3], 3);
        table[FormationType6 - 1] = Formation<FormationSpawnerType6>("EnemyTypeFormation6", table[5], 3);
        table[FormationType7 - 1] = Formation<FormationSpawnerType7>("EnemyTypeFormation7", table[6], 6);
        table[FormationType10 - 1] = Formation<FormationSpawnerType10>("EnemyTypeFormation10", table[9], 4);
        handler.enemyType = table;

        Build.Set(ammunition, "enemyBulletPrefab", Bullet());
        Build.Set(ammunition, "enemyMisslePrefab", Missile());
        Build.Set(ammunition, "enemyMinePrefab", Mine());
        Build.Set(ammunition, "enemyBallProjectile", Ball());
    }

    // ---------- the enemies ----------

    /// <summary>The parts every enemy has: body, engine, health, score, speed; unpaused, as the
    /// inspector holds it (the pause change fires while the pool is still inactive).</summary>
    static T Enemy<T>(string name, string sprite, int health, int score) where T : EnemyClassScript, new()
    {
        GameObject go = Build.Prefab(name);
        T enemy = Build.Add<T>(go);
        enemy.myRigidbody = Build.Add<Rigidbody>(go);
        enemy.myRigidbody.isKinematic = true;
        enemy.enemyEngine = Build.Add<AudioSource>(go);
        enemy.enemyEngine.clip = Build.Clip("EnemyEngine");
        enemy.enemyEngine.loop = true;
        Build.Set(enemy, "OriginalHealth", health);
        enemy.health = health;
        enemy.myScoreValue = score;
        enemy.moveSpeed = 300f;
        enemy.isPaused = false;
        enemy.killTimeInterval = 0.15f;
        enemy.numberOfExplosions = 4;
        Build.Sprite(go, "Body", sprite);
        return enemy;
    }

    static BoxCollider Box(GameObject go, float width, float height)
    {
        BoxCollider box = Build.Add<BoxCollider>(go);
        box.isTrigger = true;
        box.size = new Vector3(width, height, width);
        return box;
    }

    static SphereCollider Sphere(GameObject go, float radius)
    {
        SphereCollider sphere = Build.Add<SphereCollider>(go);
        sphere.isTrigger = true;
        sphere.radius = radius;
        return sphere;
    }

    static UISprite Sprite(EnemyClassScript enemy)
    {
        return enemy.transform.Find("Body").GetComponent<UISprite>();
    }

    /// <summary>A muzzle flare: the sprite, hidden until a shot, and the flare's renderer.</summary>
    static UISprite Flare(GameObject parent, string name, float x, float y)
    {
        UISprite flare = Build.Sprite(parent, name, "EnemyFlare", x, y);
        flare.alpha = 0f;
        Build.Add<MeshRenderer>(flare.gameObject);
        return flare;
    }

    static void FireColors(MonoBehaviour enemy)
    {
        Build.Set(enemy, "firePrimaryStartColor", FireStart);
        Build.Set(enemy, "firePrimaryEndColor", FireEnd);
    }

    /// <summary>Light fighter: dies to one bullet, leaves a smoke trail.</summary>
    static GameObject Type1()
    {
        Type1EnemyScript e = Enemy<Type1EnemyScript>("EnemyType1", "Type1Tex", 20, 5);
        GameObject go = e.gameObject;
        Build.Set(e, "myCollider", Box(go, 110f, 110f));
        Build.Set(e, "mySprite", Sprite(e));
        foreach (string time in new[] { "DAY", "NIGHT" })
        {
            GameObject thruster = Build.Go("Thruster" + time, go, 0f, -60f);
            thruster.SetActive(false);
            Build.Set(e, time == "DAY" ? "thrusterDay" : "thrusterNight", thruster);
            GameObject smoke = Build.Go("SmokeTrail" + time, go, 0f, -60f);
            KillAfterTime kill = Build.Add<KillAfterTime>(smoke);
            kill.time = 3f;
            Build.Set(e, "smokeTrail" + time, smoke);
            Build.Set(e, "killThruster" + time, kill);
        }
        return go;
    }

    /// <summary>Swoops in, fires once from its turret, climbs, then dives.</summary>
    static GameObject Type2()
    {
        Type2EnemyScript e = Enemy<Type2EnemyScript>("EnemyType2", "Type2Tex", 50, 10);
        GameObject go = e.gameObject;
        Box(go, 130f, 130f);
        e.myTurret = Build.Go("Turret", go, 0f, 70f);
        UISprite flare = Flare(e.myTurret, "Flare", 0f, 0f);
        Build.Set(e, "flare", flare);
        Build.Set(e, "fireRenderer", flare.GetComponent<Renderer>());
        FireColors(e);
        return go;
    }

    /// <summary>The wide blocker: no guns, much armour.</summary>
    static GameObject Type3()
    {
        Type3EnemyScript e = Enemy<Type3EnemyScript>("EnemyType3", "Type3Tex", 400, 20);
        Box(e.gameObject, 480f, 110f);
        Build.Set(e, "explosionCaller", Build.Go("ExplosionCaller", e.gameObject).transform);
        return e.gameObject;
    }

    /// <summary>The turtle crossing sideways and dropping mines behind it.</summary>
    static GameObject Type4()
    {
        Type4EnemyScript e = Enemy<Type4EnemyScript>("EnemyType4", "Type4Tex", 150, 15);
        GameObject go = e.gameObject;
        Build.Set(e, "myCollider", Sphere(go, 80f));
        UISprite sprite = Sprite(e);
        Build.Set(e, "turtleSprite", sprite);
        Build.Set(e, "mineAnimator", Build.Add<Animator>(sprite.gameObject));
        Light light = Build.Add<Light>(Build.Go("FireLight", go));
        light.intensity = 0.5f;
        Build.Set(e, "lightFire", light);
        Build.Set(e, "spawnPoint", Build.Go("MineSpawnPoint", go).transform);
        // The root faces down (180), so local +x is the world's left: behind a craft flying right.
        Build.Set(e, "spawnPointPosLeft", new Vector3(70f, 0f, 0f));
        Build.Set(e, "spawnPointPosRight", new Vector3(-70f, 0f, 0f));
        Build.Set(e, "IntervalMin", 2f);
        Build.Set(e, "IntervalMax", 3f);
        return go;
    }

    /// <summary>The heavy craft: two rows of guns and a missile launcher, four thruster flares.</summary>
    static GameObject Type5()
    {
        Type5EnemyScript e = Enemy<Type5EnemyScript>("EnemyType5", "Type5TexM", 250, 50);
        GameObject go = e.gameObject;
        Build.Set(e, "myCollider", Sphere(go, 170f));
        Build.Set(e, "mySprite", Sprite(e));
        Build.Set(e, "topTurrets", new[] { Build.Go("TopTurretLeft", go, -60f, 100f), Build.Go("TopTurretRight", go, 60f, 100f) });
        Build.Set(e, "bottomTurrets", new[] { Build.Go("BottomTurretLeft", go, -110f, 60f), Build.Go("BottomTurretRight", go, 110f, 60f) });
        Build.Set(e, "myMissleTurret", Build.Go("MissileTurret", go, 0f, 140f));
        // Each flare sits on its own thruster anchor, which the sprite variant (Left, Center,
        // Right) moves: anchors shift 20 toward the side the craft leans to.
        string[] corners = { "LeftTop", "RightTop", "LeftBottom", "RightBottom" };
        string[] fields = { "topLeft", "topRight", "bottomLeft", "bottomRight" };
        for (int i = 0; i < 4; i++)
        {
            float x = i % 2 == 0 ? -90f : 90f, y = i < 2 ? 100f : 60f;
            GameObject anchor = Build.Go("Thruster" + corners[i], go, x, y);
            UISprite flare = Flare(anchor, "Flare" + corners[i], 0f, 0f);
            Build.Set(e, "flare" + corners[i], flare);
            Build.Set(e, "fireRenderer" + corners[i], flare.GetComponent<Renderer>());
            Build.Set(e, fields[i] + "Left", new Vector3(x - 20f, y, 0f));
            Build.Set(e, fields[i] + "Center", new Vector3(x, y, 0f));
            Build.Set(e, fields[i] + "Right", new Vector3(x + 20f, y, 0f));
        }
        FireColors(e);
        return go;
    }

    /// <summary>The zig-zag gunship with two turrets.</summary>
    static GameObject Type6()
    {
        Type6EnemyScript e = Enemy<Type6EnemyScript>("EnemyType6", "Type6Tex", 80, 10);
        GameObject go = e.gameObject;
        Box(go, 140f, 140f);
        e.myTurret = new[] { Build.Go("TurretLeft", go, -40f, 60f), Build.Go("TurretRight", go, 40f, 60f) };
        UISprite left = Flare(e.myTurret[0], "FlareLeft", 0f, 0f), right = Flare(e.myTurret[1], "FlareRight", 0f, 0f);
        Build.Set(e, "flareLeft", left);
        Build.Set(e, "flareRight", right);
        Build.Set(e, "fireRendererLeft", left.GetComponent<Renderer>());
        Build.Set(e, "fireRendererRight", right.GetComponent<Renderer>());
        FireColors(e);
        return go;
    }

    /// <summary>The kamikaze that bends toward the middle.</summary>
    static GameObject Type7()
    {
        Type7EnemyScript e = Enemy<Type7EnemyScript>("EnemyType7", "Type7TexM", 40, 8);
        Box(e.gameObject, 120f, 120f);
        e.mySpite = Sprite(e);
        return e.gameObject;
    }

    /// <summary>The laser ship. Its beam is a child with its own body (so the ship's triggers do
    /// not see the beam's contacts) and a name that is neither "Enemy..." nor "Player...".</summary>
    static GameObject Type8()
    {
        Type8EnemyScript e = Enemy<Type8EnemyScript>("EnemyType8", "Type8Tex", 400, 40);
        GameObject go = e.gameObject;
        Build.Set(e, "myCollider", Box(go, 180f, 180f));
        Build.Set(e, "mySprite", Sprite(e));
        Build.Set(e, "thruster", Build.Go("Thruster", go, 0f, -90f));

        GameObject laser = Build.Go("LaserBeam", go, 0f, 90f);
        Build.Add<Rigidbody>(laser).isKinematic = true;
        BoxCollider beamCollider = Box(laser, 40f, 1200f);
        beamCollider.center = new Vector3(0f, 600f, 0f);
        e.myLaser = Build.Add<LaserBeamScript>(laser);
        GameObject beam = Build.Go("Beam", laser);
        Build.Sprite(beam, "BeamSprite", "LaserBeamTex");
        Build.Set(e.myLaser, "laserBeam", beam);
        Build.Set(e.myLaser, "flare", Build.Add<MeshRenderer>(Build.Go("Flare", laser)));
        Build.Set(e.myLaser, "laserCollider", beamCollider);
        Build.Set(e.myLaser, "startColor", FireStart);
        Build.Set(e.myLaser, "endColor", FireEnd);
        UISprite charge = Build.Sprite(laser, "Charge", "LaserCharge1");
        charge.gameObject.SetActive(false);
        Build.Set(e.myLaser, "chargeSpriteAnimation", charge);
        Build.Set(e.myLaser, "realAnimation", Build.Add<UISpriteAnimation>(charge.gameObject));
        Build.Set(e.myLaser, "chargeFlareRenderer", Build.Add<MeshRenderer>(Build.Go("ChargeFlare", laser)));
        Build.Set(e.myLaser, "startChargeFlareColor", FireStart);
        Build.Set(e.myLaser, "endChargeFlareColor", FireEnd);
        return go;
    }

    /// <summary>Steps down the screen, firing bullets and a ball aimed at the player.</summary>
    static GameObject Type9()
    {
        Type9EnemyType e = Enemy<Type9EnemyType>("EnemyType9", "Type9TexM", 300, 30);
        GameObject go = e.gameObject;
        Build.Set(e, "myCollider", Sphere(go, 110f));
        Build.Set(e, "mySprite", Sprite(e));
        e.myMisslieTurrets = new[] { Build.Go("GunLeft", go, -50f, 60f), Build.Go("GunRight", go, 50f, 60f) };
        e.myBallTurret = Build.Go("BallTurret", go, 0f, 50f);
        UISprite left = Flare(go, "FlareLeft", -50f, 60f), right = Flare(go, "FlareRight", 50f, 60f);
        Build.Set(e, "flareLeft", left);
        Build.Set(e, "flareRight", right);
        Build.Set(e, "fireRendererLeft", left.GetComponent<Renderer>());
        Build.Set(e, "fireRendererRight", right.GetComponent<Renderer>());
        FireColors(e);
        return go;
    }

    /// <summary>The turret craft aiming balls at the player; its fire light is off between shots.</summary>
    static GameObject Type10()
    {
        Type10EnemyScript e = Enemy<Type10EnemyScript>("EnemyType10", "Type10Tex", 200, 20);
        Box(e.gameObject, 150f, 150f);
        e.myTurret = Build.Go("Turret", e.gameObject, 0f, 40f);
        Light light = Build.Add<Light>(Build.Go("FireLight", e.gameObject));
        light.enabled = false;
        Build.Set(e, "lightFire", light);
        return e.gameObject;
    }

    /// <summary>The turret craft firing five-ball fans.</summary>
    static GameObject Type29()
    {
        Type29EnemyScript e = Enemy<Type29EnemyScript>("EnemyType29", "Type29Tex", 300, 30);
        Box(e.gameObject, 170f, 170f);
        e.myTurret = Build.Go("Turret", e.gameObject, 0f, 40f);
        return e.gameObject;
    }

    /// <summary>A formation leader: no body of its own; it builds ammount members from the
    /// member prefab and sends them in.</summary>
    static GameObject Formation<T>(string name, GameObject member, int ammount) where T : EnemyClassScript, new()
    {
        T f = Build.Add<T>(Build.Prefab(name));
        f.isFormationParent = true;
        f.isPaused = false;
        Build.Set(f, "enemyType", member);
        Build.Set(f, "ammount", ammount);
        return f.gameObject;
    }

    // ---------- the ammunition ----------
    // Speeds in the scripts' own units: the bullet's world units a second, the missile's, mine's
    // and ball's world units a frame (at the level's 100 frames a second).

    static GameObject Projectile(string name, float width, float height)
    {
        GameObject go = Build.Prefab(name);
        Build.Add<Rigidbody>(go).isKinematic = true;
        Box(go, width, height);
        return go;
    }

    static GameObject Bullet()
    {
        GameObject go = Projectile("EnemyBullet", 10f, 20f);
        Build.Add<EnemyBulletScript>(go).speed = 2f;
        return go;
    }

    static GameObject Missile()
    {
        GameObject go = Projectile("EnemyMissle", 16f, 40f);
        EnemyMissleScript missile = Build.Add<EnemyMissleScript>(go);
        missile.speed = 0.02f;
        GameObject trail = Build.Go("Trail", go);
        trail.SetActive(false);
        Build.Set(missile, "trail", trail);
        return go;
    }

    static GameObject Mine()
    {
        GameObject go = Projectile("EnemyMine", 40f, 40f);
        Build.Add<EnemyMineScript>(go).speed = 0.004f;
        return go;
    }

    static GameObject Ball()
    {
        GameObject go = Projectile("EnemyBall", 24f, 24f);
        EnemyBallProjectile ball = Build.Add<EnemyBallProjectile>(go);
        ball.speed = 0.015f;
        GameObject trail = Build.Go("Trail", go);
        trail.SetActive(false);
        Build.Set(ball, "trailRenderer", trail);
        return go;
    }
}
