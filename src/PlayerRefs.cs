using UnityEngine;

public class PlayerRefs : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so other scripts reading it in their own Start may find it null.
    /// </summary>
    public static PlayerRefs instance;
    public GunController _GunController;
    public PlayerController _PlayerController;
    public Shooting _Shooting;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
