using UnityEngine;

public class CameraLerp : MonoBehaviour
{
    public bool shouldCameraLerp;
    public Transform targetPos;
    public float LerpSpeed = 2f;

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        if (shouldCameraLerp && targetPos)
        {
            // Moves a fixed share of the remaining gap each frame: 2 × 0.02 s = 4%, so it eases in
            // and never lands exactly.
            transform.position =
                Vector3.Lerp(transform.position, targetPos.position, LerpSpeed * Time.deltaTime);
            transform.rotation =
                Quaternion.Slerp(transform.rotation, targetPos.rotation, LerpSpeed * Time.deltaTime);
        }
    }
}
