/*
 * Builds the player's plane as a hierarchy under the given parent. Player makes the root with a
 * kinematic body, a box collider and PlayerScript, then fills the script's serialized fields
 * through Build.Set: sprite, taxi path, shadow, engine sound, shell emitters and smoke effects.
 * Smoke and Thruster return the parts those fields take. PrimaryWeapon adds its script to the
 * plane root, and SecondaryWeapon adds its script to a child; both are wired the same way. Parts
 * shown only on events (smoke, thruster flame, shockwave, flash) start inactive.
 */
using UnityEngine;

/// <summary>The player's plane, named "Player" (the name the enemies, shots and cash drops
/// match): its body, the gun with its turrets, flares and missile holders, and the bomb.</summary>
public static partial class LevelScene
{
    static PlayerScript Player(GameObject parent)
    {
        // Three taxi waypoints straight up the middle; taxInTimes below also has three entries,
        // one per waypoint.
        Vector3[] taxi = { new Vector3(0f, -760f, 0f), new Vector3(0f, -560f, 0f), new Vector3(0f, -350f, 0f) };
        // The night path differs only in its first point, 250 to the left; it reuses the day
        // path's second and third points.
        Vector3[] taxiNight = { new Vector3(-250f, -760f, 0f), taxi[1], taxi[2] };

        // The root starts on the first taxi point, so the taxi begins from where the plane already
        // stands.
        GameObject go = Build.Go("Player", parent, taxi[0].x, taxi[0].y);
        Build.Add<Rigidbody>(go).isKinematic = true;
        BoxCollider body = Build.Add<BoxCollider>(go);
        body.size = new Vector3(120f, 120f, 1f);
        PlayerScript script = Build.Add<PlayerScript>(go);

        UISprite plane = Build.Sprite(go, "Airplane", "PlayerTexM");
        // The sprite is 240 square, twice the 120 square body collider.
        plane.width = plane.height = 240;
        Build.Set(script, "airplaneSprite", plane);
        Build.Set(script, "thruster", Thruster(go));
        Build.Set(script, "taxInPositions", taxi);
        Build.Set(script, "taxInPositionNight", taxiNight);
        Build.Set(script, "taxInTimes", new[] { 0f, 1.2f, 1.5f });

        // The shadow sits 60 right and 80 below the plane and fades from clear black to
        // half-opaque black over 2 seconds.
        MeshRenderer shadow = Build.Add<MeshRenderer>(Build.Go("Shadow", go, 60f, -80f));
        shadow.material = new Material("playerShadow");
        Build.Set(script, "shadowRenderer", shadow);
        Build.Set(script, "shadowStartColor", new Color(0f, 0f, 0f, 0f));
        Build.Set(script, "shadowEndColor", new Color(0f, 0f, 0f, 0.5f));
        Build.Set(script, "shadowLerpTime", 2f);

        AudioSource engine = Build.Speaker(go, "PlayerEngine");
        engine.clip = Build.Clip("playerEngine");
        engine.loop = true;
        Build.Set(script, "playerEngine", engine);

        // Shell emitters sit at x -40 and 40, the same x as the left and right turrets, 50 lower.
        Build.Set(script, "shellEmitterLeft", Build.Add<ParticleSystem>(Build.Go("ShellEmitterLeft", go, -40f, 20f)));
        Build.Set(script, "shellEmitterRight", Build.Add<ParticleSystem>(Build.Go("ShellEmitterRight", go, 40f, 20f)));
        Build.Set(script, "shellColorDay", new Color(1f, 0.85f, 0.4f, 1f));
        Build.Set(script, "shellColorNight", new Color(1f, 0.6f, 0.2f, 1f));

        Build.Set(script, "killedParticles", Smoke(go, "KilledParticles", 0f));
        Build.Set(script, "damagedParticleLeft", Smoke(go, "DamagedParticleLeft", -50f));
        Build.Set(script, "damagedParticleRight", Smoke(go, "DamagedParticleRight", 50f));

        PrimaryWeapon(go);
        SecondaryWeapon(go);
        return script;
    }

    /// <summary>A smoke effect on the plane, off until the plane is hurt.</summary>
    static GameObject Smoke(GameObject parent, string name, float x)
    {
        GameObject go = Build.Go(name, parent, x, 0f);
        Build.Add<ParticleSystem>(go);
        // Deactivated after the ParticleSystem is added, so the prefab keeps the component but
        // shows nothing until the script turns it on.
        go.SetActive(false);
        return go;
    }

    /// <summary>The exhaust: the start flame for the taxi, the game flame sized by the climb.</summary>
    static ThrusterScript Thruster(GameObject plane)
    {
        // The exhaust hangs 160 below the plane's centre, just below the 240 tall sprite's lower
        // edge.
        GameObject go = Build.Go("Thruster", plane, 6f, -160f);
        ThrusterScript thruster = Build.Add<ThrusterScript>(go);
        GameObject start = Build.Sprite(go, "ThrusterStart", "thrusterStart").gameObject;
        GameObject center = Build.Go("ThrusterCenter", go);
        // Only the start flame is active at first; the centre flame, whose sprite is sized between
        // 30x60 and 50x140, waits switched off.
        center.SetActive(false);
        Build.Set(thruster, "thrusterStart", start);
        Build.Set(thruster, "thrusterCenter", center);
        Build.Set(thruster, "thrusterSprite", Build.Sprite(center, "ThrusterSprite", "thruster"));
        Build.Set(thruster, "spriteSizeMinimum", new Vector2(30f, 60f));
        Build.Set(thruster, "spriteSizeMaximum", new Vector2(50f, 140f));
        return thruster;
    }

    /// <summary>The gun: three turrets (two in use), a missile holder under each wing, and a
    /// muzzle flare (sprite and lit renderer) on each side.</summary>
    static void PrimaryWeapon(GameObject plane)
    {
        PrimaryWeaponScript weapon = Build.Add<PrimaryWeaponScript>(plane);
        weapon.numberOfTurrets = 2;
        weapon.myTurrets = new[]
        {
            Build.Go("TurretLeft", plane, -40f, 70f),
            Build.Go("TurretCenter", plane, 0f, 90f),
            Build.Go("TurretRight", plane, 40f, 70f),
        };
        weapon.myMissleHolders = new[]
        {
            Build.Go("MissileHolderLeft", plane, -80f, 20f),
            Build.Go("MissileHolderRight", plane, 80f, 20f),
        };
        Build.Set(weapon, "missileCoolDownOriginalStartValue", 2f);
        Build.Set(weapon, "firePrimaryStartColorDAY", new Color(1f, 0.8f, 0.3f, 0f));
        Build.Set(weapon, "firePrimaryEndColorDAY", new Color(1f, 0.9f, 0.5f, 1f));
        Build.Set(weapon, "firePrimaryStartColorNIGHT", new Color(1f, 0.5f, 0.1f, 0f));
        Build.Set(weapon, "firePrimaryEndColorNIGHT", new Color(1f, 0.7f, 0.3f, 1f));
        // Each flare sits at x -40 or 40, 100 up, matching the left and right turrets at 70 up, so
        // it shows 30 past each muzzle.
        foreach (string side in new[] { "Left", "Right" })
        {
            UISprite flare = Build.Sprite(plane, "Flare" + side, "muzzleFlare", side == "Left" ? -40f : 40f, 100f);
            MeshRenderer lit = Build.Add<MeshRenderer>(flare.gameObject);
            lit.material = new Material("muzzleFlare");
            Build.Set(weapon, side == "Left" ? "leftFlare" : "rightFlare", flare);
            Build.Set(weapon, side == "Left" ? "fireLeftRenderer" : "fireRightRenderer", lit);
        }
    }

    /// <summary>The bomb: "PlayerBomb" (a growing trigger sphere with its own body), the
    /// shockwave mesh and the flash plane, both off until a bomb is fired.</summary>
    static void SecondaryWeapon(GameObject plane)
    {
        GameObject go = Build.Go("SecondaryWeapon", plane);
        SecondaryWeaponScript weapon = Build.Add<SecondaryWeaponScript>(go);

        // The sphere gets its own kinematic body, so its trigger contacts stay apart from the
        // Player root's body and collider.
        GameObject bombGo = Build.Go("PlayerBomb", go);
        Build.Add<Rigidbody>(bombGo).isKinematic = true;
        SphereCollider sphere = Build.Add<SphereCollider>(bombGo);
        // The sphere starts at radius 60, and BombScript grows it at explosionSpeed 2.
        sphere.radius = 60f;
        BombScript bomb = Build.Add<BombScript>(bombGo);
        bomb.explosionSpeed = 2f;
        Build.Set(bomb, "bombCollider", sphere);
        Build.Set(weapon, "bombscript", bomb);

        MeshRenderer shockWave = Build.Add<MeshRenderer>(Build.Go("ShockWave", go));
        shockWave.material = new Material("shockWave");
        shockWave.gameObject.SetActive(false);
        Build.Set(weapon, "shockWave1", shockWave);
        MeshRenderer flash = Build.Add<MeshRenderer>(Build.Go("FlashPlane", go));
        flash.material = new Material("flashPlane");
        flash.gameObject.SetActive(false);
        Build.Set(weapon, "flashPlane", flash);
        Build.Set(weapon, "flashPlaneStartColor", new Color(1f, 1f, 1f, 0.8f));
        Build.Set(weapon, "flashPlaneEndColor", new Color(1f, 1f, 1f, 0f));
    }
}
