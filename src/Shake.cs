/*
 * StartShaking stops running coroutines, then starts ShakeIt, which jitters the local position and
 * re-schedules itself every delay seconds while shaking is set. StopShaking runs after duration
 * and restores the position recorded in Start. Instance holds the last Shake to start.
 */
using UnityEngine;
using System.Collections;

public class Shake : MonoBehaviour
{
    public static Shake Instance;
    public float shakeDistance = 0.1f;
    public float duration = 1.0f;
    public float delay = 0.01f;
    Vector3 initialPosition;
    private bool shaking;
	// Use this for initialization
	void Start ()
    {
        Instance = this;
        initialPosition = transform.localPosition;
	}
	public void StartShaking() //for outside calls
    {
        StopAllCoroutines();
        shaking = true;
        StartCoroutine(ShakeIt(shakeDistance, duration));
        CancelInvoke();
        Invoke("StopShaking", duration);

    }

    private void StopShaking() //to stop shaking
    {
        shaking = false;
        transform.localPosition = initialPosition;
    }
    IEnumerator ShakeIt(float strength, float duration)
    {
        if (shaking)
        {
            transform.localPosition = initialPosition + UnityEngine.Random.insideUnitSphere * strength; //'Shake' is attached to the...
            // Lerp by deltaTime makes the decay frame-rate dependent: 0.1 at 60 fps becomes about
            // 0.098 per step.
            strength = Mathf.Lerp(strength, 0, Time.deltaTime);
        }
        yield return new WaitForSeconds(delay);
        if (shaking)
        {
            StartCoroutine(ShakeIt(strength, duration));
        }
    }
}
