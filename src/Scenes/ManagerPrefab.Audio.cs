/*
 * Builds the audio manager as a child of the given root and switches sound and music on at full
 * volume. It then hands the script its single speakers, its three speaker pools and each clip slot
 * it fills. The clip slots come in groups: player, enemy, buoy and level, then menu and interface.
 * Most effects get EffectClipLength and the music and loops get MusicClipLength. A few timed
 * sounds get a length of their own, 2 or 3 seconds. The script is returned, and nothing else is
 * kept in shared state.
 */
using UnityEngine;

// AudioManagerScript with its speakers, speaker lists and blank clips.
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
        // These three slots get pools rather than single speakers: 8 player, 8 enemy and 4
        // enemy-laser speakers. The laser pool is the smallest, yet the enemy fire-laser clip (3
        // s) is the longest effect it plays.
        Build.Set(audio, "playerSpeakers", Build.Speakers(go, "PlayerSpeaker", 8));
        Build.Set(audio, "enemySpeakers", Build.Speakers(go, "EnemySpeaker", 8));
        Build.Set(audio, "enemyLaserSpeakers", Build.Speakers(go, "EnemyLaserSpeaker", 4));

        // Slots filled by Build.Clips take a clip count (here 1), while slots filled by Build.Clip
        // take none. Moving a slot from one helper to the other means matching what that field
        // holds.
        Build.Set(audio, "beepAfterBombSound", Build.Clips("BombBeep", 1, 3f));

        // Field strings and clip names differ freely: playerTakeBullet gets PlayerHitByBullet
        // clips and playerFireMissle gets PlayerFireMissile. A field string must therefore be
        // copied from the script, not derived from the clip name.
        Build.Set(audio, "playerFireBullet", Build.Clips("PlayerFireBullet", 3, EffectClipLength));
        Build.Set(audio, "playerFireMissle", Build.Clips("PlayerFireMissile", 2, EffectClipLength));
        Build.Set(audio, "playerFireBomb", Build.Clips("PlayerFireBomb", 1, EffectClipLength));
        Build.Set(audio, "playerTakeBullet", Build.Clips("PlayerHitByBullet", 2, EffectClipLength));
        Build.Set(audio, "playerTakeMissle", Build.Clips("PlayerHitByMissile", 2, EffectClipLength));
        Build.Set(audio, "playerTakeLaser", Build.Clips("PlayerHitByLaser", 2, EffectClipLength));
        Build.Set(audio, "playerThruster", Build.Clips("PlayerThruster", 1, EffectClipLength));
        Build.Set(audio, "death", Build.Clip("PlayerDeath", EffectClipLength));
        Build.Set(audio, "deathLaser", Build.Clip("PlayerDeathByLaser", EffectClipLength));
        Build.Set(audio, "laserSpark", Build.Clips("PlayerLaserSpark", 2, EffectClipLength));
        Build.Set(audio, "bulletWarning", Build.Clip("BulletHitWarning", EffectClipLength));
        Build.Set(audio, "missleWarning", Build.Clip("MissileHitWarning", EffectClipLength));
        Build.Set(audio, "laserWarning", Build.Clip("LaserHitWarning", EffectClipLength));
        // Timed sounds get lengths of their own: thrusterStart 2 s, the enemy laser warm-up 2 s
        // and fire 3 s, startBeep 3 s, and the level-complete thruster 2 s.
        Build.Set(audio, "thrusterStart", Build.Clip("ThrusterStart", 2f));

        // Enemy effects. The blocker hit slots are separate from the plain enemy hit slots, with
        // two clips each.
        Build.Set(audio, "enemyFireBullet", Build.Clips("EnemyFireBullet", 3, EffectClipLength));
        Build.Set(audio, "enemyFireMissle", Build.Clips("EnemyFireMissile", 2, EffectClipLength));
        Build.Set(audio, "enemyFireMine", Build.Clips("EnemyFireMine", 1, EffectClipLength));
        Build.Set(audio, "enemyTakeBullet", Build.Clips("EnemyHitByBullet", 3, EffectClipLength));
        Build.Set(audio, "enemyTakeMissle", Build.Clips("EnemyHitByMissile", 2, EffectClipLength));
        Build.Set(audio, "enemyFireLaser", Build.Clip("EnemyFireLaser", 3f));
        Build.Set(audio, "enemyWarmUpLaser", Build.Clip("EnemyLaserWarmUp", 2f));
        Build.Set(audio, "enemyTakeBulletBlocker", Build.Clips("BlockerHitByBullet", 2, EffectClipLength));
        Build.Set(audio, "enemyTakeMissleBlocker", Build.Clips("BlockerHitByMissile", 2, EffectClipLength));
        Build.Set(audio, "enemyKillSounds", Build.Clips("EnemyDeath", 3, EffectClipLength));
        Build.Set(audio, "enemyRicochet", Build.Clips("Ricochet", 2, EffectClipLength));
        Build.Set(audio, "enemyExplosionDamage", Build.Clips("EnemyExplosion", 2, EffectClipLength));
        Build.Set(audio, "enemyThruster", Build.Clips("EnemyThruster", 2, EffectClipLength));
        Build.Set(audio, "zigZag", Build.Clips("EnemyZigZag", 2, EffectClipLength));
        Build.Set(audio, "type1Explosion", Build.Clips("Type1Explosion", 2, EffectClipLength));
        Build.Set(audio, "type2Crash", Build.Clip("Type2Crash", EffectClipLength));
        Build.Set(audio, "fireBall", Build.Clip("EnemyFireBall", EffectClipLength));
        Build.Set(audio, "enemyBallKilled", Build.Clip("BallPop", EffectClipLength));
        Build.Set(audio, "mineExplode", Build.Clip("MineExplode", EffectClipLength));

        Build.Set(audio, "bojSound", Build.Clips("BuoyHit", 2, EffectClipLength));
        Build.Set(audio, "bojFailSound", Build.Clip("BuoyMissed", EffectClipLength));
        // The 3 s start beep spans the same 3 s that the level scenes set as introTime.
        Build.Set(audio, "startBeep", Build.Clip("ReadySteadyGoBeep", 3f));
        Build.Set(audio, "thrusterLevelCompleteSound", Build.Clip("ThrusterLevelCompleted", 2f));
        // Two tracks, with the day track first and the night track second, both MusicClipLength
        // long.
        Build.Set(audio, "gameTracks", new AudioClip[] { Build.Clip("DayLevelMusic", MusicClipLength), Build.Clip("NightLevelMusic", MusicClipLength) });

        // The menu, crash and pause loops are music-length clips as well; the interface sounds
        // after them are ordinary 1 s effects, apart from the two-clip upgrade sound.
        Build.Set(audio, "mainMenuAmbientLoop", Build.Clip("MainMenuMusic", MusicClipLength));
        Build.Set(audio, "mainMenuWeldingLoop", Build.Clip("MainMenuWeldingLoop", MusicClipLength));
        Build.Set(audio, "crashAmbientLoop", Build.Clip("CrashMenuMusic", MusicClipLength));
        Build.Set(audio, "pauseScreenAmbientLoop", Build.Clip("PauseMenuMusic", MusicClipLength));
        Build.Set(audio, "bombGUISoundReady", Build.Clip("BombReady", EffectClipLength));
        Build.Set(audio, "buyUpgradeSound", Build.Clips("BuyUpgrade", 2, EffectClipLength));
        Build.Set(audio, "pickUpCoin", Build.Clip("PickUpCoin", EffectClipLength));
        Build.Set(audio, "buttonClickSound", Build.Clip("ButtonClick", EffectClipLength));
        Build.Set(audio, "onMouseOverSound", Build.Clip("ButtonMouseOver", EffectClipLength));
        return audio;
    }
}
