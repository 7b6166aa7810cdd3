/*
 * Destroys its own GameObject once time seconds have passed after StartKillTimer; before that
 * call, Update does nothing.
 */
using UnityEngine;



public class KillAfterTime : MonoBehaviour {

    public float time;
    private float passedTime;
    private bool counting;
    
    public void StartKillTimer()
    {
        passedTime = 0.0f;
        counting = true;
    }

    void Update()
    {
        if (counting)
        {
            passedTime += Time.deltaTime;

            if (passedTime >= time)
            {
                Destroy(this.gameObject);
            }
        }
    }

}
