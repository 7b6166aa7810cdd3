using UnityEngine;

// Owner: audio. AudioManagerScript with its speakers, speaker lists and blank clips.
public static partial class ManagerPrefab
{
    /// <summary>Music clips end (the game music is not looped), sound effects are short so the
    /// speaker pools get their speakers back; the bomb beep is cut by the script after 3 s.</summary>
    const float MusicClipLength = 240f;
    const float EffectClipLength = 1f;

    static AudioManagerScript Audio(GameObject root)
    {
        GameObject go = Build.Go("AudioManager", root);
        AudioManagerScript audio = Build.Add<AudioManagerScript>(go);
        audio.soundsVolume = 1f;
        audio.musicVolume = 1f;
        audio.soundOn = true;
        audio.musicOn = true;

        Build.Set(audio, "menuMusicSpeaker", Build.Speaker(go, "MenuMusicSpeaker"));
        Build.Set(audio, "menuMusicSpeaker2", Build.Speaker(go, "MenuMusicSpeaker2"));
        Build.Set(audio, "gameMusicSpeaker", Build.Speaker(go, "GameMusicSpeaker"));
        Build.Set(audio, "buttonSoundSpeaker", Build.Speaker(go, "ButtonSoundSpeaker"));
        Build.Set(audio, "bankSoundSpeaker", Build.Speaker(go, "BankSoundSpeaker"));
        Build.Set(audio, "thrusterSpeaker", Build.Speaker(go, "ThrusterSpeaker"));
        Build.Set(audio, "bombBeepSpeaker", Build.Speaker(go, "BombBeepSpeaker"));
        Build.Set(audio, "bombBlastSpeaker", Build.Speaker(go, "BombBlastSpeaker"));
        Build.Set(audio, "playerSpeakers", Build.Speakers(go, "PlayerSpeaker", 8));
        Build.Set(audio, "enemySpeakers", Build.Speakers(go, "EnemySpeaker", 8));
        Build.Set(audio, "enemyLaserSpeakers", Build.Speakers(go, "EnemyLaserSpeaker", 4));

        Build.Set(audio, "beepAfterBombSound", EffectClips("BombBeep", 1, 3f));

        Build.Set(audio, "playerFireBullet", EffectClips("PlayerFireBullet", 3));
        Build.Set(audio, "playerFireMissle", EffectClips("PlayerFireMissile", 2));
        Build.Set(audio, "playerFireBomb", EffectClips("PlayerFireBomb", 1));
        Build.Set(audio, "playerTakeBullet", EffectClips("PlayerHitByBullet", 2));
        Build.Set(audio, "playerTakeMissle", EffectClips("PlayerHitByMissile", 2));
        Build.Set(audio, "playerTakeLaser", EffectClips("PlayerHitByLaser", 2));
        Build.Set(audio, "playerThruster", EffectClips("PlayerThruster", 1));
        Build.Set(audio, "death", Build.Clip("PlayerDeath", EffectClipLength));
        Build.Set(audio, "deathLaser", Build.Clip("PlayerDeathByLaser", EffectClipLength));
        Build.Set(audio, "laserSpark", EffectClips("PlayerLaserSpark", 2));
        Build.Set(audio, "bulletWarning", Build.Clip("BulletHitWarning", EffectClipLength));
        Build.Set(audio, "missleWarning", Build.Clip("MissileHitWarning", EffectClipLength));
        Build.Set(audio, "laserWarning", Build.Clip("LaserHitWarning", EffectClipLength));
        Build.Set(audio, "thrusterStart", Build.Clip("ThrusterStart", 2f));

        Build.Set(audio, "enemyFireBullet", EffectClips("EnemyFireBullet", 3));
        Build.Set(audio, "enemyFireMissle", EffectClips("EnemyFireMissile", 2));
        Build.Set(audio, "enemyFireMine", EffectClips("EnemyFireMine", 1));
        Build.Set(audio, "enemyTakeBullet", EffectClips("EnemyHitByBullet", 3));
        Build.Set(audio, "enemyTakeMissle", EffectClips("EnemyHitByMissile", 2));
        Build.Set(audio, "enemyFireLaser", Build.Clip("EnemyFireLaser", 3f));
        Build.Set(audio, "enemyWarmUpLaser", Build.Clip("EnemyLaserWarmUp", 2f));
        Build.Set(audio, "enemyTakeBulletBlocker", EffectClips("BlockerHitByBullet", 2));
        Build.Set(audio, "enemyTakeMissleBlocker", EffectClips("BlockerHitByMissile", 2));
        Build.Set(audio, "enemyKillSounds", EffectClips("EnemyDeath", 3));
        Build.Set(audio, "enemyRicochet", EffectClips("Ricochet", 2));
        Build.Set(audio, "enemyExplosionDamage", EffectClips("EnemyExplosion", 2));
        Build.Set(audio, "enemyThruster", EffectClips("EnemyThruster", 2));
        Build.Set(audio, "zigZag", EffectClips("EnemyZigZag", 2));
        Build.Set(audio, "type1Explosion", EffectClips("Type1Explosion", 2));
        Build.Set(audio, "type2Crash", Build.Clip("Type2Crash", EffectClipLength));
        Build.Set(audio, "fireBall", Build.Clip("EnemyFireBall", EffectClipLength));
        Build.Set(audio, "enemyBallKilled", Build.Clip("BallPop", EffectClipLength));
        Build.Set(audio, "mineExplode", Build.Clip("MineExplode", EffectClipLength));

        Build.Set(audio, "bojSound", EffectClips("BuoyHit", 2));
        Build.Set(audio, "bojFailSound", Build.Clip("BuoyMissed", EffectClipLength));
        Build.Set(audio, "startBeep", Build.Clip("ReadySteadyGoBeep", 3f));
        Build.Set(audio, "thrusterLevelCompleteSound", Build.Clip("ThrusterLevelCompleted", 2f));
        Build.Set(audio, "gameTracks", new AudioClip[] { Build.Clip("DayLevelMusic", MusicClipLength), Build.Clip("NightLevelMusic", MusicClipLength) });

        Build.Set(audio, "mainMenuAmbientLoop", Build.Clip("MainMenuMusic", MusicClipLength));
        Build.Set(audio, "mainMenuWeldingLoop", Build.Clip("MainMenuWeldingLoop", MusicClipLength));
        Build.Set(audio, "crashAmbientLoop", Build.Clip("CrashMenuMusic", MusicClipLength));
        Build.Set(audio, "pauseScreenAmbientLoop", Build.Clip("PauseMenuMusic", MusicClipLength));
        Build.Set(audio, "bombGUISoundReady", Build.Clip("BombReady", EffectClipLength));
        Build.Set(audio, "buyUpgradeSound", EffectClips("BuyUpgrade", 2));
        Build.Set(audio, "pickUpCoin", Build.Clip("PickUpCoin", EffectClipLength));
        Build.Set(audio, "buttonClickSound", Build.Clip("ButtonClick", EffectClipLength));
        Build.Set(audio, "onMouseOverSound", Build.Clip("ButtonMouseOver", EffectClipLength));
        return audio;
    }

    /// <summary>Short sound-effect clips named name1, name2, ...</summary>
    static AudioClip[] EffectClips(string name, int count, float length = EffectClipLength)
    {
        AudioClip[] clips = Build.Clips(name, count);
        for (int i = 0; i < count; i++) clips[i].length = length;
        return clips;
    }
}
