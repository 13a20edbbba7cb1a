/*
 * Moves a melee enemy toward where the player stood at start, and can switch it from walking to
 * running when it gets close. Once within AttackDistance it plays an attack animation. The
 * Animator is driven through five bools (Idle, Walk, Run, Attack and Attack1), and each state
 * method leaves only one of them true. ReducePlayerHealth applies damage and plays grunt sounds,
 * and a static player-death event stops movement and idles every subscribed enemy.
 */
using UnityEngine;
using System.Collections.Generic;


public class EnemyAttackManager : MonoBehaviour {

    /// <summary>
    /// Captured once in Start, so the enemy heads to a fixed spot and does not follow the player
    /// afterwards.
    /// </summary>
    Vector3 TargetPos;
    [Header("                            CONTROL SETTINGS            ")]
    [Space(20)]
    public Animator _anim;

    [Tooltip("Has Reached the destination or not")]
    public bool hasReachedTarget = false;
    [Tooltip("Should the enemy start moving or after tutorial")]
    public bool shouldMove = false;

    [Header("                            QUICK RUN SETTINGS               ")]
    [Space(20)]
    [Tooltip("Quick Run means , walk for sometime and then run suddenly")]
    public bool UseQuickRun = false;
    [Tooltip("From which distance should enemy start running")]
    public float QuickRunStartDistance = 1.0f;
    [Tooltip("To avoid multiple calling for run to animator")]
    public bool HasStartedRunnning = false;

    [Header("                           ATTACK SETTINGS              ")]
    [Space(20)]
    [Tooltip("Use Attack 1 or Attack 2")]
    public bool UseAttack2 = false;
    [Tooltip("Min Distance to start attack")]
    public float AttackDistance = 1.0f;
    [Tooltip("Choose randomly between 2 attacks")]
    public bool UseRandomAttack = false;

    [Header("                            ZOMBIE SOUNDS             ")]
    [Space(20)]
    public List<AudioClip> ZombieSounds;
    public AudioClip ZombieDeathSound;
    public AudioClip ZombieEntranceSound;

    [Header("                            SPEED SETTINGS              ")]
    [Space(20)]
    public float WalkSpeed = 2.0f;
    public float RunSpeed = 4.0f;
    float step = 1.0f;

    [Header("                            ATTACK POWER              ")]
    [Space(20)]
    public float DamagePower = 10.0f;

    /// <summary>
    /// Subscribing on enable and unsubscribing on disable keeps the static event from calling an
    /// enemy that is disabled or destroyed.
    /// </summary>
    void OnEnable() {
        PlayerHealth.PlayerDeathCall += OnPlayerDeath;
    }
    void OnDisable() {
        PlayerHealth.PlayerDeathCall -= OnPlayerDeath;
    }
	// Use this for initialization
	void Start () 
    {
        // Only the GetComponent lookup below depends on this check; the player lookup, Walk and
        // the audio setup run on every Start.
        if (!_anim)
            if (GetComponent<Animator>()) {
                _anim = GetComponent<Animator>();
            }
         

            if (GameObject.FindWithTag("Player")) {
                TargetPos = GameObject.FindWithTag("Player").transform.position;
            }
            Walk();
           
            // A fresh AudioSource with spatialBlend 0 plays its sounds in 2D, at the same volume
            // wherever the enemy is.
            gameObject.AddComponent<AudioSource>();
            GetComponent<AudioSource>().playOnAwake = false;
            GetComponent<AudioSource>().spatialBlend = 0.0f;
            //sounds
            if (UserPrefs.isSound && ZombieEntranceSound != null) {
            }
        
	}

	// Update is called once per frame
	void Update () 
    {
        // Once hasReachedTarget is set this whole block is skipped, so while it stays set the
        // attack below is not chosen again.
        if (shouldMove && !hasReachedTarget)
        {
            if (!hasReachedTarget) {

                if (UseQuickRun) {
                    // Inside QuickRunStartDistance the step uses RunSpeed and Run fires once,
                    // guarded by HasStartedRunnning; outside it the enemy walks.
                    if (Vector3.Distance(transform.position, TargetPos) < QuickRunStartDistance) {
                        // Multiplying speed by frame time keeps movement independent of frame
                        // rate: RunSpeed 4 at 60 fps moves about 0.067 units per frame.
                        step = RunSpeed * Time.deltaTime;
                        transform.position = Vector3.MoveTowards(transform.position, TargetPos, step);
                        if (!HasStartedRunnning) {
                            HasStartedRunnning = true;
                            Run();
                        }
                    }
                    else {
                        step = WalkSpeed * Time.deltaTime;
                        transform.position = Vector3.MoveTowards(transform.position, TargetPos, step);
                    }
                }
                else {
                    step = WalkSpeed * Time.deltaTime;
		            transform.position = Vector3.MoveTowards(transform.position, TargetPos, step);
                }
            }
            if (Vector3.Distance(transform.position, TargetPos) < AttackDistance)
            {
                hasReachedTarget = true;
                // With UseRandomAttack, the integer Random.Range(0, 2) returns 0 or 1, giving each
                // attack an even chance. Otherwise UseAttack2 selects Attack1, and false selects
                // Attack.
                if (UseRandomAttack) {
                    if (Random.Range(0, 2).Equals(0)) {
                        Attack();
                    }
                    else {
                        Attack1();
                    }
                }
                else if (!UseAttack2) {
                    Attack();
                    
                }
                else {
                    Attack1();
                }
              
            }
        }
	}

    void Idle()
    {
        _anim.SetBool("Idle", true);
        _anim.SetBool("Walk", false);
        _anim.SetBool("Run", false);
        _anim.SetBool("Attack", false);
        _anim.SetBool("Attack1", false);
    }

    public void Run()
    {
        _anim.SetBool("Run", true);
        _anim.SetBool("Idle", false);
        _anim.SetBool("Walk", false);
        _anim.SetBool("Attack", false);
        _anim.SetBool("Attack1", false);
    }

    public void Walk()
    {
        _anim.SetBool("Walk", true);
        _anim.SetBool("Run", false);
        _anim.SetBool("Idle", false);
        _anim.SetBool("Attack", false);
        _anim.SetBool("Attack1", false);
    }
    /// <summary>
    /// Clears every bool before setting the Death trigger, so only the trigger remains set.
    /// </summary>
    public void Death()
    {
        _anim.SetBool("Walk", false);
        _anim.SetBool("Run", false);
        _anim.SetBool("Idle", false);
        _anim.SetBool("Attack", false);
        _anim.SetBool("Attack1", false);
        _anim.SetTrigger("Death");
    }
     public void Attack()
    {
        _anim.SetBool("Attack", true);
        _anim.SetBool("Walk", false);
        _anim.SetBool("Run", false);
        _anim.SetBool("Idle", false);
        _anim.SetBool("Attack1", false);
    }

    public void Attack1()
    {
        _anim.SetBool("Attack1", true);
        _anim.SetBool("Walk", false);
        _anim.SetBool("Run", false);
        _anim.SetBool("Idle", false);
        _anim.SetBool("Attack", false);
    }

    public void ReducePlayerHealth()
    {
        // The grunt plays only while sound is on and the level is still in progress. ZombieSounds
        // must then hold at least one clip, because the random index is taken from its count.
        if (UserPrefs.isSound && !Variables.isLevelComplete && !Variables.isLevelFailed && !Variables.isPlayerDead) {
            GetComponent<AudioSource>().PlayOneShot(ZombieSounds[Random.Range(0, ZombieSounds.Count)]);
        }
        // Damage is applied whether or not the sound played.
        SingletonForScripts<References>.Instance._PlayerHealth.ReduceHealth(DamagePower);
    }

    /// <summary>
    /// Called through PlayerHealth.PlayerDeathCall; clearing shouldMove stops Update from moving
    /// the enemy, and Idle then resets the animation.
    /// </summary>
    public void OnPlayerDeath()
    {
        shouldMove = false;
        Idle();
    }


    public void EnemyDeathSound() {
        if(UserPrefs.isSound && ZombieDeathSound != null) {
            GetComponent<AudioSource>().clip = ZombieDeathSound;
            GetComponent<AudioSource>().PlayOneShot(ZombieDeathSound);
        }
    }
}
