using UnityEngine;

public class TouchDetector : MonoBehaviour
{
    public bool shouldFire;

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Casts from the pointer up to 100 units. A booster hit is clicked instead of firing, and a
    /// miss does nothing.
    /// </summary>
    public void onBtnDown()
    {
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out var hit, 100))
        {
            if (hit.collider.tag.Equals(Tags.Booster))
                hit.collider.gameObject.GetComponent<BoosterManager>().OnBtnClick();
            else
                Variables.shouldFire = true;
        }
    }

    public void onBtnUp()
    {
        Variables.shouldFire = false;
    }
}
