// Stand-ins for the effect assets the scripts name: EffectSettings (the projectile effect's target),
// BleedBehavior (the screen-blood amount) and ITweenMagic (a UI tween that restarts when enabled).
using UnityEngine;

public class EffectSettings : MonoBehaviour
{
    public GameObject Target;
}

public class BleedBehavior : MonoBehaviour
{
    public static float BloodAmount;
}

public class ITweenMagic : MonoBehaviour
{
}
