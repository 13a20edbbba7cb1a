/*
 * Handles a projectile's collisions. It spawns an impact prefab at the first contact point for
 * Enemy, SelectionEnemy and Player tags, and deals damagePower to a PlayerHealth it hits. It then
 * destroys the projectile whatever it struck.
 */
using UnityEngine;

public class HitEffect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public GameObject ImpactPrefab;
    /// <summary>
    /// Applied only to Player-tagged hits, through PlayerHealth.ReduceHealth.
    /// </summary>
    public float damagePower = 2;
    public void OnCollisionEnter(Collision obj)
    {
        if(obj.collider.CompareTag("Enemy"))
        {
            Instantiate(ImpactPrefab, obj.contacts[0].point, Quaternion.identity);

            if(obj.collider.GetComponent<EnemyHealth>())
            {
            }
            Destroy(this.gameObject);

        }
        if (obj.collider.CompareTag("SelectionEnemy"))
        {
            Instantiate(ImpactPrefab, obj.contacts[0].point, Quaternion.identity);
            Destroy(this.gameObject);

        }
        if (obj.collider.CompareTag("Player"))
        {
            Instantiate(ImpactPrefab, obj.contacts[0].point, Quaternion.identity);
            if (obj.collider.GetComponent<PlayerHealth>())
            {
                obj.collider.GetComponent<PlayerHealth>().ReduceHealth(damagePower);
            }
            Destroy(this.gameObject);

        }
        // Also destroys the projectile when it hits an object with none of the tags above.
        if (this) Destroy(this.gameObject);
    }
}
