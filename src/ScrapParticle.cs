/*
 * Pooled particle effect that plays its emitter on Emit. After lifeTime seconds it stops the
 * emitter and hands its GameObject back to the ParticleManager pool that matches its type.
 */
using UnityEngine;

public class ScrapParticle : MonoBehaviour
{
    [SerializeField]
    ParticleSystem flareEmitter;

    [SerializeField]
    float lifeTime = 4;
    float passedTime;

    [SerializeField]
    emittType type;

    bool inGame;

    public void Emit()
    {
        passedTime = 0;
        flareEmitter.Play();
        inGame = true;
    }

    void KillMe()
    {
        // Passing true also stops child particle systems.
        flareEmitter.Stop(true);

        switch(type)
        {
            // NoScrap and Scrap go back to the same pool; only Type2 and Type6 have pools of their
            // own.
            case emittType.NoScrap: ParticleManager.Instance.ReturnScrapParticle(gameObject); break;
            case emittType.Scrap: ParticleManager.Instance.ReturnScrapParticle(gameObject); break;
            case emittType.Type2: ParticleManager.Instance.ReturnType2ScrapPrefab(gameObject); break;
            case emittType.Type6: ParticleManager.Instance.ReturnType6ScrapPrefab(gameObject); break;
        }
    }

    void Update()
    {
        if(inGame)
        {
            passedTime += Time.deltaTime;

            if(passedTime >= lifeTime)
            {
                // inGame is cleared before KillMe, so each Emit leads to a single return.
                passedTime = 0;
                inGame = false;
                KillMe();
            }
        }
    }

    enum emittType
    {
        Scrap,
        NoScrap,
        Type2,
        Type6
    }
}
