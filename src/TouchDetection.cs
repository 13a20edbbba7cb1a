using UnityEngine;

/// <summary>
/// Decides facing from which half of the screen a new touch lands on, and keeps its own firing
/// flag.
/// </summary>
public class TouchDetection : MonoBehaviour
{
    private float screenCenterX;
    public bool shouldFire;

    // Start is called before the first frame update
    private void Start()
    {
        // Computed once, so it keeps the screen width as it was at Start.
        screenCenterX = Screen.width * 0.50f;
    }

    // Update is called once per frame
    private void Update()
    {
        // If There Are More Than 0 Fingers On Screen
        if (Input.touchCount > 0)
        {
            // Keep Track Of The One Finger.
            var theTouch = Input.GetTouch(0);
            // Only the first touch is read. A touch exactly on the centre line still fires but
            // leaves facing unchanged.
            if (theTouch.phase == TouchPhase.Began)
            {
                shouldFire = true;

                // Compare It To The Center Of The screen.
                if (theTouch.position.x > screenCenterX)
                {
                    if (!Variables.isFacingRight)
                    {
                        Variables.isFacingRight = true;
                        // Set only when the side changes. A touch on the current side clears it.
                        Variables.shouldTurnFace = true;
                    }
                    else
                    {
                        Variables.shouldTurnFace = false;
                    }

                    Debug.Log("Right Touch");
                }
                else if (theTouch.position.x < screenCenterX)
                {
                    if (Variables.isFacingRight)
                    {
                        Variables.isFacingRight = false;
                        Variables.shouldTurnFace = true;
                    }
                    else
                    {
                        Variables.shouldTurnFace = false;
                    }

                    Debug.Log("Left Touch");
                }
            }

            // Only the first touch ending or being cancelled clears the flag.
            if (theTouch.phase == TouchPhase.Ended || theTouch.phase == TouchPhase.Canceled) shouldFire = false;
        }


        if (shouldFire)
            Debug.Log("Fire");
        else
            Debug.Log("Stop Fire");
    }
}
