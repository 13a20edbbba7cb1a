/*
 * Drives the player's shoot, reload and idle animations from the global Variables.shouldFire flag
 * and saved ammo counts, and aims the gun. While firing with reserve ammo and a loaded clip, it
 * casts a 100-unit ray from the mouse position each frame. A hit Booster or Enemy becomes
 * GunController.TargetPos; any other hit moves a marker object there instead. When not firing, it
 * starts the reload animation if the clip can be topped up from reserve, and otherwise shows idle.
 * Fire, Reload and AfterReload apply the same ammo checks for calls from elsewhere; the touch
 * handlers only log.
 */
using EasyTouch = HedgehogTeam.EasyTouch.EasyTouch;
using Gesture = HedgehogTeam.EasyTouch.Gesture;
using UnityEngine;


public class Shooting : MonoBehaviour
{
    PlayerAnimController _animController;
    /// <summary>
    /// Taken from this object in Start, while the aiming code goes through the static
    /// PlayerRefs.instance.
    /// </summary>
    PlayerRefs _PlayerRefs;
    GameObject _BackgroundPosRef;

    private void OnEnable()
    {
        // Subscribed in OnEnable and removed in OnDisable, so a disable and re-enable keeps one
        // subscription.
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchUp += On_TouchUp;
    }

    private void OnDisable()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchUp -= On_TouchUp;
    }
    void Start()
    {
        _animController = GetComponent<PlayerAnimController>();
        _PlayerRefs = GetComponent<PlayerRefs>();
    }

    void On_TouchStart(Gesture gesture)
    {
        Debug.Log("Touch Start");
    }

    void On_TouchUp(Gesture gesture)
    {
        Debug.Log("Touch Up");
    }

    // Update is called once per frame
    void Update()
    {
        if (Variables.shouldFire)
        {
            // An empty reserve switches only the Constants copy to the default gun;
            // UserPrefs.SelectedGun is left as it is.
            if(UserPrefs.GunAmmoArray[Constants.selectedGun]<= 0)
            {
                Constants.selectedGun = Constants.DefaultGun;
            SingletonForScripts<References>.Instance._hud.ShowUpdatedBullets();
            }
            else if (UserPrefs.CurrentAvailableBullets[Constants.selectedGun] <= 0)
            {
                _animController.Reload();
            }
            else
            {
                // Depends on a camera tagged MainCamera and on the mouse position, which Unity
                // also maps from touches.
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit, 100))
                {
                    Variables.shouldFire = true;
                    Vector3 actualPos = hit.point;
                    if (hit.collider.tag.Equals("Booster"))
                    {
                        PlayerRefs.instance._GunController.TargetPos = hit.collider.transform;
                    }
                    else if (hit.collider.tag.Equals("Enemy"))
                    {
                        PlayerRefs.instance._GunController.TargetPos = hit.collider.transform;
                     
                    }
                    else
                    {
                        // For background hits one marker object is made and parented here, then
                        // moved to each new aim point.
                        if (!_BackgroundPosRef)
                            _BackgroundPosRef = new GameObject();
                        _BackgroundPosRef.name = "Background Position Reference Object";
                        // Only x and y come from the hit; z is fixed at 1, e.g. a hit at (3, 2,
                        // 15) puts the marker at (3, 2, 1).
                        _BackgroundPosRef.transform.position = new Vector3(actualPos.x, actualPos.y, 1);
                        PlayerRefs.instance._GunController.TargetPos = _BackgroundPosRef.transform;
                        // Assigning parent keeps the world position just set.
                        _BackgroundPosRef.transform.parent = transform;
                    }
                    // Fire is triggered only while the GunController's Animator has Shoot off, so
                    // it is not restarted every frame.
                    if (!_PlayerRefs._GunController._Animator.GetBool("Shoot"))
                    {
                        _animController.Fire();
                    }
                }
                else
                    Debug.Log("Did not Hit");
            }
        }
        else
        {
            // Reloads when the reserve exceeds the clip and the clip is below its size. For
            // example, reserve 30, clip 5 and size 10 reloads, while a full clip or reserve 5 with
            // clip 5 goes idle.
            if (UserPrefs.GunAmmoArray[Constants.selectedGun] > UserPrefs.CurrentAvailableBullets[Constants.selectedGun] && UserPrefs.CurrentAvailableBullets[Constants.selectedGun] < UserPrefs.CurrentClipSize[Constants.selectedGun])
            {
                // Sets Reload directly on the GunController's Animator, without clearing Shoot or
                // Idle as PlayerAnimController.Reload would.
                _PlayerRefs._GunController._Animator.SetBool("Reload", true);
            }
            else
            {
                _animController.Idle();
            }
        }  
    }

    public void Fire()
    {
        if (UserPrefs.GunAmmoArray[Constants.selectedGun] > 0)
        {
            if (UserPrefs.CurrentAvailableBullets[Constants.selectedGun] > 0)
            {
                _animController.Fire();
            }
            else
            {
                _animController.Reload();
            }
        }
        else
        {
            // Only the global selection changes here; nothing is saved and the gun models are not
            // switched.
            Constants.selectedGun = Constants.DefaultGun;
        }
    }

    public void Reload()
    {
        if (UserPrefs.GunAmmoArray[Constants.selectedGun] > 0)
        {
            // A full clip returns to idle; with an empty reserve the method does nothing.
            if (UserPrefs.CurrentAvailableBullets[Constants.selectedGun] == UserPrefs.CurrentClipSize[Constants.selectedGun])
            {
                _animController.Idle();
            }
            else
            {
                _animController.Reload();
            }
        }
    }

    public void AfterReload()
    {
        // After a reload, firing resumes only if the fire flag is still set.
        if (Variables.shouldFire)
        {
            Fire();
        }
        else
        {
        }
    }
}
