/*
 * Sends Damage upward to colliders staying in the trigger, at most once per damageDelay.
 */
using UnityEngine;
//used to create fires
public class SimpleFire : MonoBehaviour
{
    [SerializeField] private int damage = 10;
    [SerializeField] private float damageDelay = 1f;
    /// <summary>
    /// One timestamp for all colliders, so the delay is shared rather than per object.
    /// </summary>
    private float lastDamageTime;

    private void OnTriggerStay(Collider other)
    {
        DoDamage(other);
    }

    private void DoDamage(Collider other)
    {
        // With delay 1, a hit at 1.2 s blocks the next until after 2.2 s.
        if (Time.time > lastDamageTime + damageDelay)
        {
            other.SendMessageUpwards("Damage", damage);
            lastDamageTime = Time.time;
        }
    }
}
