/*
 * Homes a projectile onto a target transform once shouldMove is set. Each frame it steps toward
 * the target at speed units per second and turns to face it. Within 0.1 units it marks arrival
 * once, sends damage and an effect message to an Enemy-tagged target, fires each child's hit
 * effect, and destroys itself. Its child collider is switched off in Start, so hits come only from
 * this distance test.
 */
using UnityEngine;

public class MoveBullet : MonoBehaviour
{
    public Transform target;
    public bool hasReachedTarget = false;
    public bool shouldMove = false;

    public float speed = 2;
    float step = 1;
    Vector3 moveDir;
    // Start is called before the first frame update
    void Start()
    {
        // Only the first collider found among the children is disabled.
        GetComponentInChildren<Collider>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (shouldMove)
        {
            if (!hasReachedTarget)
            {
                if (Vector3.Distance(transform.position, target.position) < 0.1f)
                {
                    if (!hasReachedTarget)
                    {
                        // Setting the flag first ensures the damage and effect run once, even
                        // though Destroy only takes effect at the end of the frame.
                        hasReachedTarget = true;

                        if (target.tag.Equals("Enemy"))
                        {
                            // SendMessage calls ReduceHealth and InstantiateEffect on any
                            // component of the target that has them; the damage value comes from
                            // the child BulletHitManager.
                            target.SendMessage("ReduceHealth", GetComponentInChildren<BulletHitManager>()._BulletDamagePower);
                            target.SendMessage("InstantiateEffect", target.transform.position);
                            
                        }
                        ShowHitEffect();
                    }

                    shouldMove = false;
                    if (this)
                    {
                        Destroy(this.gameObject);
                    }
                }

                // Still runs in the arrival frame because Destroy is deferred; e.g. speed 2 at 60
                // fps moves about 0.033 units per frame.
                step = speed * Time.deltaTime;
                transform.position =
                Vector3.MoveTowards(transform.position, target.position, step);
                transform.LookAt(target);
            }
        }
    }

    void ShowHitEffect()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // With gun 3 selected the explosion sound is played once per child, e.g. three times
            // for three children.
            if(Constants.selectedGun.Equals(3))
            {
                SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.Explosion);
            }

            // Expects every child to carry a BulletHitManager.
            transform.GetChild(i).GetComponent<BulletHitManager>().ShowHitEffect();
        }
    }
}
