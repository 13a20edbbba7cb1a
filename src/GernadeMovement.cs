/*
 * Flies this object on a curved path to a point given to SetTarget, then explodes there once.
 * Update advances progress along a quadratic Bezier through a raised midpoint. Past 0.9 progress
 * it reduces health of Enemy-tagged colliders in range, plays a sound, spawns the explosion and
 * destroys itself.
 */
using UnityEngine;

public class GernadeMovement : MonoBehaviour
{
    Vector3 startPoint;
    Vector3 destinationPoint;
    Vector3 midPoint;
    public GameObject gernadeExplosion;
    private bool isExploded;
    public float curve = 5f;
    public float speed = 1f;
    private Collider[] allColliders;
    private float count;
    public float overlapSphereRadius = 2f;

    void Start()
    {

    }

    public void SetTarget(Vector3 position)
    {
        startPoint = new Vector3(transform.position.x, transform.position.y, 2);
        destinationPoint = new Vector3(position.x, position.y, 2);
        // The midpoint is halfway along the line, lifted by curve; e.g. start (0,0), target (10,0)
        // and curve 5 give (5,5).
        midPoint = startPoint + (destinationPoint - startPoint) / 2f + Vector3.up * curve;
    }

    void Update()
    {
        //count increases from 0 to 1. 0 is start, 0.5 is half way and 1 is full
        if (count < 1)
        {
            count += speed * Time.deltaTime;
            Vector3 Line1 = Vector3.Lerp(startPoint, midPoint, count);
            Vector3 Line2 = Vector3.Lerp(midPoint, destinationPoint, count);
            // Blending the two lerps gives (start + 2·mid + target)/4 when count is 0.5.
            transform.position = Vector3.Lerp(Line1, Line2, count);

        }

        // This fires before count reaches 1, and isExploded stops it from repeating.
        if (count > 0.9f && !isExploded)
        {
            isExploded = true;
            allColliders = Physics.OverlapSphere(destinationPoint, overlapSphereRadius);
            for (int i = 0; i < allColliders.Length; i++)
            {

                if (allColliders[i].CompareTag("Enemy"))
                {
                    // The enemy's current _Health is passed as the amount to reduce.
                    float health = allColliders[i].GetComponent<HealthBar>()._Health;

                    allColliders[i].GetComponent<HealthBar>().ReduceHealth(health);

                }


            }
            SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.SmallExplosion);
            Instantiate(gernadeExplosion, destinationPoint, gernadeExplosion.transform.rotation);
            Destroy(this.gameObject);
        }
    }
}
