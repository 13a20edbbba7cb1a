using UnityEngine;

public class destroyAfter : MonoBehaviour
{
    public float secondsToDestroy;

    // Start is called before the first frame update
    private void Start()
    {
        // Counted from Start. Zero destroys the object at the end of this frame.
        Destroy(gameObject, secondsToDestroy);
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
