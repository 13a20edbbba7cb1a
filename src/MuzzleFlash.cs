using UnityEngine;

public class MuzzleFlash : MonoBehaviour
{
    public GameObject MuzzleFlashObj;
    // Start is called before the first frame update
    void Start()
    {
      
        if (MuzzleFlashObj)
        {
            // The flash sits 0.03 units ahead of the muzzle and is flipped 180 degrees about X,
            // then removed after 1.5 seconds.
            GameObject firemuzzleObj = Instantiate(MuzzleFlashObj, transform.position + transform.forward * 0.03f, transform.rotation);

            firemuzzleObj.transform.rotation = transform.rotation * Quaternion.Euler(180, 0, 0);

            Destroy(firemuzzleObj, 1.5f);
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
