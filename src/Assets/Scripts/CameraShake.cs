/*
 * While the shared shake flag is set, nudges the camera by a random offset each frame until
 * shakeDuration runs out.
 */
using UnityEngine;

public class CameraShake: MonoBehaviour
{

    public Transform camTransform;
    public float shakeDuration = 0f;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent<Transform>();
        }
    }

    void Update()
    {
        if (Globals.Shake == true)
        {
            if (shakeDuration > 0)
            {
                camTransform.localPosition = camTransform.localPosition + Random.insideUnitSphere * shakeAmount;

                // Counts down in seconds scaled by decreaseFactor; with 1.0, a duration of 0.5
                // lasts about half a second of frames.
                shakeDuration -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                shakeDuration = 0f;
                camTransform.localPosition = camTransform.localPosition;
            }
        }
    }
}
