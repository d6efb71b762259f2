using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes this transform around its resting position for a short time, then puts it back.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public float shakeDuration = 0.2f;
    public float shakeAmount = 0.1f;

    private Vector3 restPosition;
    private bool isShaking;

    public void Shake()
    {
        // A shake during a shake restarts it from the same resting position.
        if (!isShaking)
        {
            restPosition = transform.localPosition;
        }
        StopCoroutine("ShakeRoutine");
        StartCoroutine("ShakeRoutine");
    }

    IEnumerator ShakeRoutine()
    {
        isShaking = true;
        float elapsed = 0f;
        while (elapsed < shakeDuration)
        {
            transform.localPosition = restPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * shakeAmount;
            elapsed += Time.deltaTime;
            yield return null;
        }
        transform.localPosition = restPosition;
        isShaking = false;
    }
}
