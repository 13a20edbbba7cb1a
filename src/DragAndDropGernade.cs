/*
 * Lets the player drag an invisible button to a screen point and then throws a grenade toward
 * whatever that point's ray hits. OnPointerDown shows the image and makes it follow the pointer.
 * When the booster count is zero or less, it pauses play and opens the explosives shop instead.
 * OnPointerUp hides the image, snaps it back, stores the release point and triggers the player's
 * grenade animation. FireRaycast then spends one booster and spawns the grenade, which is aimed
 * from that stored point. The booster count lives in UserPrefs, so the label is refreshed after
 * each spend.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragAndDropGernade : MonoBehaviour
{
    bool isDrag;
    public GameObject gernade;
    public Vector3 gernadeInitialPosition;
    public Text grenadeText;

    Vector3 originalPosition;
    Vector3 dragEndPosition;

    void Start()
    {
        originalPosition = transform.position;
        // A duration of 0 hides the image at once, so it is visible only while being dragged.
        GetComponent<Image>().CrossFadeAlpha(0, 0, true);
        SetGrenadeText();
    }

    // Update is called once per frame
    void Update ()
    {
        if (isDrag)
        {
            transform.position = Input.mousePosition;
        }
    }

    public void OnPointerDown()
    {
        // Open the explosives shop when no grenades are left
        if (UserPrefs.grenadeBoosters <= 0)
        {
            Time.timeScale = 0;

            SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:GunSelectionMenu:ExplosiveMenu");
            GameObject gunSelection = Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.GunSelectionMenu);
            gunSelection.GetComponent<GunSelectionMenu>().OnShopBtnClick("explosive");
            return;
        }
        GetComponent<Image>().CrossFadeAlpha(1, 0, true);
        isDrag = true;
    }
    public void OnPointerUp()
    {
        if (UserPrefs.grenadeBoosters <= 0)
        {
            return;
        }
        else
        {
            GetComponent<Image>().CrossFadeAlpha(0, 0, true);
            isDrag = false;
            dragEndPosition = Input.mousePosition;
            transform.position = originalPosition;
            SingletonForScripts<References>.Instance.Player.GetComponent<Animator>().SetTrigger("grenade");
        }
    }

    public void FireRaycast()
    {
        if (UserPrefs.grenadeBoosters <= 0)
        {
            return;
        }
        else
        {
            // The booster is spent and saved before the raycast, so a release where nothing is hit
            // within 100 units still costs one grenade.
            --UserPrefs.grenadeBoosters;
            UserPrefs.Save();

            SetGrenadeText();
            Ray ray = Camera.main.ScreenPointToRay(dragEndPosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100f))
            {
                GameObject go = Instantiate(gernade, gernadeInitialPosition, Quaternion.identity);
                go.GetComponent<GernadeMovement>().SetTarget(hit.point);
            }

        }
    }

    public void SetGrenadeText()
    {
        grenadeText.text = UserPrefs.grenadeBoosters.ToString();
    }


}
