using UnityEngine;

public class MouseShooting : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Mouse handlers exist but do nothing; shooting input is handled elsewhere.
    /// </summary>
    private void OnMouseDown()
    {

    }

    private void OnMouseUp()
    {
      
    }

}
