/*
 * Tracks an object's health, draws it as a fill ratio on a UI image every frame, and handles
 * death. ReduceHealth plays a hit sound and subtracts damage. Once health reaches zero it clears
 * the tag, zeroes EnemyHealth and adds one to the high score. It then tells EnemyAttackManager or
 * FlyEnemy, whichever is present, and reports the death to the wave system. On the FlyEnemy path,
 * DestroyGameObject hides the bar and schedules DestroyAfter, which spawns the death effect and
 * removes the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public GameObject DeathEffect;
    public Image FillBar;
    [Space(20)]
    [Header("                           DAMAGE EFFECT              ")]
    [Tooltip("Prefab that instantiate after gettin")]
    public GameObject DamageEffect;


    /// <summary>
    /// Copied from _Health in Start and used as the denominator of the fill ratio; e.g. starting at
    /// 100 with 40 left gives a fill of 0.4.
    /// </summary>
    private float startHealth;
    public float _Health = 100;

    /// <summary>
    /// Seconds between DestroyGameObject hiding the bar and DestroyAfter removing the object.
    /// </summary>
    public float DestroyTime = 1.5f;
    // Start is called before the first frame update
    void Start()
    {
        startHealth = _Health;
        FillBar.fillAmount = _Health / startHealth;
    }

    // Update is called once per frame
    void Update()
    {
        // Recomputed every frame, so damage applied from anywhere shows on the bar without a
        // separate refresh call.
        if(FillBar)
        {
            FillBar.fillAmount = _Health / startHealth;
        }

    }


    public void ReduceHealth(float damage)
    {
        SingeltonBase<SoundManager>.Instance.PlayBullethit(SingeltonBase<SoundManager>.Instance._soundDatabase.BulletImpact);
        // Damage is subtracted only while health is positive; the hit sound above plays on every
        // call regardless.
        if (_Health > 0)
        {
            _Health = _Health - damage;
            if (GetComponent<FlyEnemy>())
            {
                // A flying enemy picks a new target each time it takes damage.
                GetComponent<FlyEnemy>().ResetNewTarget();
            }
        }
        if(_Health <= 0)
        {
            // Clamped so the bar never shows a negative fill; e.g. 10 health and 25 damage gives
            // -15, which becomes 0.
            _Health = 0;
            // Clearing the tag stops MoveBullet and HitEffect, which test for the Enemy tag, from
            // treating the object as an enemy.
            gameObject.tag = "Untagged";
            // EnemyFire and AnimalController read EnemyHealth, so a dead enemy stops firing and
            // attacking.
            if (GetComponent<EnemyHealth>())
                GetComponent<EnemyHealth>().health = 0;
            Variables.playerHighScore += 1;
            // This branch halts a ground enemy and calls its Death, but does not schedule
            // destruction itself.
            if(GetComponent<EnemyAttackManager>())
            {
                GetComponent<EnemyAttackManager>().shouldMove = false;
                GetComponent<EnemyAttackManager>().Death();
                SingletonForScripts<References>.Instance._EnemyWaveSys.OnEnemyDeath();
            }
            if (GetComponent<FlyEnemy>())
            {
                GetComponent<FlyEnemy>().Death();
                // A flying enemy is removed through DestroyGameObject, after its DestroyTime
                // delay.
                DestroyGameObject();
                SingletonForScripts<References>.Instance._EnemyWaveSys.OnEnemyDeath();
            }
        }

    }

    public void InstantiateEffect(Vector3 pos)
    {
        if(DamageEffect)
        {
            Instantiate(DamageEffect, pos, Quaternion.identity);
        }
    }

    public void DestroyGameObject()
    {

        // Hides the parent of the fill image, so the whole bar disappears at once while the object
        // lingers for DestroyTime.
        FillBar.transform.parent.gameObject.SetActive(false);
        // Invoke looks up DestroyAfter by name, so renaming that method would silently stop the
        // delayed destruction.
        Invoke("DestroyAfter", DestroyTime);
     
    }

    void DestroyAfter()
    {
        // The death effect spawns where the object is when the delay ends, not where it died.
        Instantiate(DeathEffect, transform.position, Quaternion.identity);
        if(GetComponent<EnemyAttackManager>())
        {
            GetComponent<EnemyAttackManager>().EnemyDeathSound();
        }
        if(GetComponent<FlyEnemy>())
        {
        }
        Destroy(this.gameObject);
    }
}
