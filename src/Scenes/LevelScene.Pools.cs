using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>The pooled things of the level: the player's bullets and missiles, the effects and
/// the cash drops. Pooled shots and effects wait at their manager's origin, parked far out of
/// view (as ParticleManager parks its extra effects at 5000), each pool on its own spot so the
/// piles do not touch one another. The ammunition managers have the UI root's scale, so the
/// shots keep their pixel sizes; the effects get scale 0.004 from their script.</summary>
public static partial class LevelScene
{
    static void Pools()
    {
        ammunition = Build.Add<AmmunitionManager>(Parking("AmmunitionManager", -5000f, 5000f, uiRoot.transform.localScale));
        ammunition.playerBulletPrefab = Bullet();
        ammunition.playerMisslePrefab = Missile();
        ammunition.playerMissleHomingPrefab = HomingMissile();
        Build.Set(ammunition, "missileAtlas", Atlas("MissileAtlas"));
        Build.Set(ammunition, "missileMaterial", new Material("MissileMaterial"));

        particles = Build.Add<ParticleManager>(Parking("ParticleManager", 5000f, -5000f, Vector3.one));
        Build.Set(particles, "smallExplosionPrefabs", Effects("SmallExplosion"));
        Build.Set(particles, "largeExplosionPrefabs", Effects("LargeExplosion"));
        Build.Set(particles, "powExplosionPrefabs", Effects("Pow"));
        Build.Set(particles, "smokeParticlePrefabs", Effects("Smoke"));
        Build.Set(particles, "sparkParticlePrefabs", Effects("Spark"));
        Build.Set(particles, "scrapParticlePrefabs", new[] { Scrap("Scrap1", "Scrap"), Scrap("Scrap2", "NoScrap") });
        Build.Set(particles, "scrapParticleType2", Scrap("ScrapType2", "Type2"));
        Build.Set(particles, "scrapParticleType6", Scrap("ScrapType6", "Type6"));

        cashDrops = Build.Add<CashDropManager>(Build.Go("CashDropManager", uiRoot));
        Build.Set(cashDrops, "CashDropPrefab", CashDrop());
    }

    static GameObject Parking(string name, float x, float y, Vector3 scale)
    {
        GameObject go = Build.Go(name, null, x, y);
        go.transform.localScale = scale;
        return go;
    }

    /// <summary>A shot: kinematic body, trigger sphere (NGUI pixels), sprite.</summary>
    static GameObject Shot(string name, float radius, string sprite)
    {
        GameObject go = Build.Prefab(name);
        Build.Add<Rigidbody>(go).isKinematic = true;
        Build.Add<SphereCollider>(go).radius = radius;
        Build.Sprite(go, name + "Sprite", sprite);
        return go;
    }

    static GameObject Trail(GameObject shot)
    {
        GameObject trail = Build.Go("Trail", shot);
        Build.Sprite(trail, "TrailSprite", "missileTrail", 0f, -40f);
        trail.SetActive(false);
        return trail;
    }

    /// <summary>The bullet flies `speed` world units a second (its collider and flare grow with
    /// the gun level).</summary>
    static GameObject Bullet()
    {
        GameObject go = Shot("PlayerBullet", 16f, "playerBullet");
        BulletScript bullet = Build.Add<BulletScript>(go);
        bullet.mySprite = go.transform.Find("PlayerBulletSprite").GetComponent<UISprite>();
        bullet.speed = 6f;
        GameObject flare = Build.Go("BulletFlare", go);
        Build.Add<MeshRenderer>(flare).material = new Material("bulletFlare");
        flare.transform.localScale = new Vector3(40f, 69f, 1f);
        Build.Set(bullet, "flare", flare.transform);
        GameObject trail = Build.Go("Trail", go);
        trail.SetActive(false);
        Build.Set(bullet, "trail", trail);
        return go;
    }

    static GameObject Missile()
    {
        GameObject go = Shot("PlayerMissile", 20f, "playerMissile");
        MissileScript missile = Build.Add<MissileScript>(go);
        missile.mySprite = go.transform.Find("PlayerMissileSprite").GetComponent<UISprite>();
        missile.speed = 2.5f;
        Build.Set(missile, "myCollider", go.GetComponent<SphereCollider>());
        Build.Set(missile, "trail", Trail(go));
        return go;
    }

    static GameObject HomingMissile()
    {
        GameObject go = Shot("PlayerMissileHoming", 20f, "playerMissile");
        MissileScriptHoming missile = Build.Add<MissileScriptHoming>(go);
        missile.mySprite = go.transform.Find("PlayerMissileHomingSprite").GetComponent<UISprite>();
        missile.speed = 2.5f;
        Build.Set(missile, "trail", Trail(go));
        Build.Set(missile, "maxTurnAngle", 45f);
        Build.Set(missile, "turnSpeed", 180f);
        Build.Set(missile, "timeNoTurn", 0.3f);
        Build.Set(missile, "lifeTime", 3f);
        Build.Set(missile, "looker", Build.Go("Looker", go).transform);
        Build.Set(missile, "aimer", Build.Go("Aimer", go).transform);
        return go;
    }

    /// <summary>Two one-shot sprite effects of a kind (name1, name2): the animation plays its
    /// frames once; the child turns at random on each use.</summary>
    static GameObject[] Effects(string name)
    {
        GameObject[] prefabs = new GameObject[2];
        for (int i = 0; i < prefabs.Length; i++)
        {
            string id = name + (i + 1);
            GameObject go = Build.Prefab(id);
            ParticleScript effect = Build.Add<ParticleScript>(go);
            UISprite sprite = Build.Sprite(go, id + "Sprite", id + "_1");
            UISpriteAnimation animation = Build.Add<UISpriteAnimation>(sprite.gameObject);
            animation.loop = false;
            animation.framesPerSecond = 30;
            for (int f = 1; f <= 6; f++) animation.frames.Add(id + "_" + f);
            Build.Set(effect, "myAnimation", animation);
            Build.Set(effect, "myChild", sprite.transform);
            prefabs[i] = go;
        }
        return prefabs;
    }

    /// <summary>A scrap burst: a particle emitter that returns to its pool after its life.</summary>
    static GameObject Scrap(string name, string type)
    {
        GameObject go = Build.Prefab(name);
        ScrapParticle scrap = Build.Add<ScrapParticle>(go);
        Build.Set(scrap, "flareEmitter", Build.Add<ParticleSystem>(go));
        Type kind = typeof(ScrapParticle).GetNestedType("emittType", BindingFlags.NonPublic);
        Build.Set(scrap, "type", Enum.Parse(kind, type));
        return go;
    }

    /// <summary>A coin: falls (pixels a second), blinks before it goes, pays on contact with
    /// the player.</summary>
    static GameObject CashDrop()
    {
        GameObject go = Build.Prefab("CashDrop");
        Build.Add<SphereCollider>(go).radius = 40f;
        CashDrop drop = Build.Add<CashDrop>(go);
        Build.Sprite(go, "CoinSprite", "cashDrop");
        MeshRenderer coin = Build.Add<MeshRenderer>(Build.Go("Coin", go));
        coin.material = new Material("coin");
        MeshRenderer flare = Build.Add<MeshRenderer>(Build.Go("CoinFlare", go));
        flare.material = new Material("coinFlare");
        Build.Set(drop, "coinRenderer", coin);
        Build.Set(drop, "flareRenderer", flare);
        Build.Set(drop, "moveSpeed", 150f);
        Build.Set(drop, "flareStartColor", new Color(1f, 0.9f, 0.3f, 1f));
        Build.Set(drop, "flareEndColor", new Color(1f, 0.9f, 0.3f, 0f));
        return go;
    }
}
