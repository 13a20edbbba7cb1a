/*
 * Moves an enemy animal straight toward the player each frame and switches its Animator between
 * run, idle, attack, death and player-death states. Start caches the health component, takes the
 * player transform from the References singleton, and starts the run animation and run sound.
 * Update steps toward that target until it is within attack range, then stops and attacks. While
 * enabled, the animal listens for a static player-death event, which halts it and plays the
 * winning animation and sound.
 */
#pragma warning disable 0649
using UnityEngine;
using UnityEngine.AI;


public class AnimalController : MonoBehaviour
{
    public Animator _Anim;
    [SerializeField]
    private AudioSource _Audiosource;
    public AudioClip _runSound;
    public AudioClip _AttackSound;
    public AudioClip _WinningSound;

    public bool isSpawnedFromRightSide;

    /// <summary>
    /// Update and OnPlayerDeath clear this, and nothing in this class sets it back, so Update calls
    /// Attack only on the first frame the animal comes within range.
    /// </summary>
    public bool isEnemyMoving = true;

    // Start is called before the first frame update
    private void Start()
    {
        _EnemyHealth = GetComponent<EnemyHealth>();
        target = SingletonForScripts<References>.Instance.Player.transform;

        Run();



        _Audiosource = GetComponent<AudioSource>();
        _Audiosource.clip = _runSound;
        _Audiosource.Play();
        if (!UserPrefs.isSound)
            _Audiosource.mute = true;
    }
    void Update()
    {
        if (isEnemyMoving)
        {
            // With speed 4 at 60 frames per second, step is about 0.067 units per frame;
            // MoveTowards never overshoots the target, and a timeScale of 0 makes the step 0.
            float step = speed * Time.deltaTime;

            if (target)
            {

                transform.position = Vector3.MoveTowards(transform.position, target.position, step);
                // An animal whose health is 0 or below does not switch to attacking here.
                if (Vector3.Distance(transform.position, target.position) < RequiredAttackdistance && (_EnemyHealth.health > 0))
                {
                    isEnemyMoving = false;

                    Attack();
                }

            }
        }
    }
    public void Run()
    {
        _Anim.SetBool("Run", true);
        _Anim.SetBool("Idle", false);
        _Anim.SetBool("Attack", false);
    }

    public void Idle()
    {
        _Anim.SetBool("Idle", true);
        _Anim.SetBool("Run", false);
        _Anim.SetBool("Attack", false);
    }

    public void Attack()
    {
        // Only the clip is swapped here; the attack sound is played as a one-shot by
        // AnimalDamage.PlayerDamage.
        _Audiosource.clip = _AttackSound;
        _Anim.SetBool("Attack", true);
        _Anim.SetBool("Idle", false);
        _Anim.SetBool("Run", false);
    }


    public void Death()
    {
        _Anim.SetTrigger("Death");
        _Anim.SetBool("Idle", false);
        _Anim.SetBool("Run", false);
        _Anim.SetBool("Attack", false);
    }

    public float speed = 4f;
    public float RequiredAttackdistance = 1f;
    public Transform target;

    public void TellWaveSystem_That_OnePositionIsFree()
    {
    }

    EnemyHealth _EnemyHealth;
    private void OnPlayerDeath()
    {
        isEnemyMoving = false;
        if (_Anim)
        {
            this.Idle();
            _Audiosource.clip = _WinningSound;
            _Anim.SetTrigger("PlayerDeath");
            _Audiosource.PlayOneShot(_WinningSound);
        }
    }
    private void OnEnable()
    {
        // Subscribing on enable and removing the handler on disable keeps the static event from
        // calling handlers of disabled or destroyed animals.
        PlayerHealth.PlayerDeathCall += OnPlayerDeath;
    }
    private void OnDisable()
    {
        PlayerHealth.PlayerDeathCall -= OnPlayerDeath;
    }
}
