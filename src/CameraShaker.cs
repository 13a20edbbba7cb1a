/*
 * Shakes a camera around its resting local position. A caller starts a shake through either
 * shakecamera overload, and Update then jitters the camera each frame until the remaining duration
 * runs out. When it runs out, the camera snaps back and the duration captured in OnEnable is
 * restored. This means a duration passed to the two-argument overload lasts for that one shake
 * only.
 */
using UnityEngine;

public class CameraShaker : MonoBehaviour
{
    public Transform camTransform;
    public float shakeDuration;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;
    private Vector3 originalPos;
    private float originalShakeDuration;
    public bool shaketrue;

    private void Awake()
    {
        if (camTransform == null) camTransform = GetComponent(typeof(Transform)) as Transform;
    }

    private void OnEnable()
    {
        // The rest position and the default duration are captured only here. If the camera is
        // moved while this component stays enabled, the shake still returns to the old spot.
        originalPos = camTransform.localPosition;
        originalShakeDuration = shakeDuration;
    }

    private void Update()
    {
        if (shaketrue)
        {
            if (shakeDuration > 0)
            {
                // Each frame moves a fraction of the way (3 × deltaTime, about 0.05 at 60 fps)
                // toward a fresh random point within shakeAmount of the rest position. This
                // smooths the jitter instead of jumping.
                camTransform.localPosition = Vector3.Lerp(camTransform.localPosition,
                    originalPos + Random.insideUnitSphere * shakeAmount, Time.deltaTime * 3);
                // With decreaseFactor 1 the countdown runs in real seconds, and a factor of 2
                // makes the shake end twice as fast.
                shakeDuration -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                // Restores the captured duration, so a later parameterless shakecamera call runs
                // for the original length again.
                shakeDuration = originalShakeDuration;
                camTransform.localPosition = originalPos;
                shaketrue = false;
            }
        }
    }

    public void shakecamera()
    {
        shaketrue = true;
    }

    public void shakecamera(float _shakeDuration, float _shakeAmount)
    {
        shaketrue = true;
        shakeDuration = _shakeDuration;
        shakeAmount = _shakeAmount;
    }
}
