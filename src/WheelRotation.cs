using UnityEngine;

public class WheelRotation : MonoBehaviour
{
    public bool ShouldRotate;
    public float RotateVal;
    private EnemyMovement _EnemyMovement;

    // Start is called before the first frame update
    private void Start()
    {
        ShouldRotate = true;
        // Needs EnemyMovement here or on a parent, or Update throws.
        _EnemyMovement = GetComponentInParent<EnemyMovement>();
    }

    // Update is called once per frame
    private void Update()
    {
        // Arrival forces rotation off every frame, overriding ShouldRotate.
        if (_EnemyMovement.hasReachedTarget) ShouldRotate = false;

        if (ShouldRotate)
        {
            transform.Rotate(RotateVal, 0.0f, 0.0f);
        }
    }

    private void StopRotation()
    {
        ShouldRotate = false;
    }
}
