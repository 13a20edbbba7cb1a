/*
 * Gives an enemy bullet its damage. On touching the player, it sends ReduceHealth with that damage
 * and redirects the parent EnemyMoveBullet to the player's position, so the flight ends there and
 * shows its hit effect.
 */
using UnityEngine;

public class EnemyBulletHitManager : MonoBehaviour {
    public GameObject HitEffect;
    public float _BulletDamagePower = 5;
    Vector3 Target;
	// Use this for initialization
	void Start () {
        Target = GetComponentInParent<EnemyMoveBullet>().target;
        _BulletDamagePower = UserPrefs.BulletDamage[Constants.selectedGun];
    }

    void OnTriggerEnter(Collider obj) {
       
        if (obj.CompareTag("Player") || obj.CompareTag("Background")) {

            if (obj.CompareTag("Player")) {
                obj.SendMessage("ReduceHealth", _BulletDamagePower);
                GetComponentInParent<EnemyMoveBullet>().target = obj.transform.position;
            }
        }
    }

    public void ShowHitEffect() {
        Instantiate(this.HitEffect, transform.position + transform.right * 0.1f, Quaternion.identity);
    }
}
