/*
 * Keeps a light active for duration seconds after EmitLight, then hands it back through
 * LightManager.ReturnLight.
 */
using UnityEngine;



public class LightController : MonoBehaviour {

    [SerializeField]
    private float duration;
    private float passedTime;
    private bool isEmitting;
    [SerializeField]
    private Light myLight;

    public void EmitLight()
    {
        passedTime = 0.0f;
        isEmitting = true;
    }

    private void ReturnToSender()
    {
        LightManager.Instance.ReturnLight(this);
    }

    private void Update()
    {
        // Paused frames add no time, so a pause lengthens the emission in real time.
        if (!isEmitting || MainManagerScript.Instance.isGamePaused)
        {
            return;
        }

        passedTime += Time.deltaTime;
        if (passedTime >= duration)
        {
            isEmitting = false;
            // Reset here as well as in EmitLight, so the controller can be reused.
            passedTime = 0;           
            ReturnToSender();
        }
    }
}
