/*
 * Plays a sprite-animation effect once. PlayAnimation turns the child to a random angle, restarts
 * the animation and begins watching it. While it plays, Update moves non-Spark effects down if
 * asked; once it stops, Update hands the object back to ParticleManager and resets its local
 * position.
 */
using UnityEngine;

public class ParticleScript : MonoBehaviour
{
    [SerializeField]
    private UISpriteAnimation myAnimation;

    public ParticleType myParticleType;
    private bool isPlaying;

    [SerializeField]
    private Transform myChild;

    private bool moveDown;

    [SerializeField]
    private float moveSpeed = 0.01f;

    /// <summary>
    /// useSpeed makes the effect drift downward while it plays.
    /// </summary>
    public void PlayAnimation(bool useSpeed)
    {
        moveDown = useSpeed;

        myChild.rotation = Quaternion.Euler(0, 0, Random.Range(1f, 358f));

        myAnimation.ResetToBeginning();
        myAnimation.Play();
        isPlaying = true;
    }

    private void StopAnimation()
    {
        myAnimation.Pause();
        transform.localPosition = Vector3.zero;
    }

    private void Update ()
    {
        if(isPlaying)
        {
            if(!myAnimation.isPlaying)
            {
                isPlaying = false;
                ParticleManager.Instance.ReturnParticle(gameObject, myParticleType);
                StopAnimation();
                return;
            }

            if (myParticleType != ParticleType.Spark)
            {
                // Spark effects never drift. Others move moveSpeed units per second, e.g. 0.01 ×
                // 0.5 s = 0.005 units.
                transform.Translate(0f, moveDown ? -moveSpeed * Time.deltaTime : 0f, 0f);
            }
        }

	}
}
