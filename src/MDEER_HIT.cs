/*
 * Bullet hit handler for deer colliders. A hit on an object tagged MDeer marks the deer dead. The
 * damage is scaled, then passed to the root's DamageManager along with the push force, distance
 * and suffix.
 */
using UnityEngine;

[RequireComponent(typeof(CapsuleCollider))]
public class MDEER_HIT : AS_BulletHiter {
    public int Suffix = 0;
    public DamageManager damageManage;
    public float DamageMult = 1f;
	void Start()
	{
		if (damageManage == null)
			damageManage = RootObject.GetComponent<DamageManager>();
	}
    public override void OnHit(RaycastHit hit, AS_Bullet bullet) {
        if (transform.tag == "MDeer") {
            MissionManager.Instance.MDeer_DIE = true;
            Debug.LogError("MDeer_DIE With Bulit : "+MissionManager.Instance.MDeer_DIE);
        }

        float finalDistance = Vector3.Distance(bullet.pointShoot, hit.point);
        if (damageManage)
        {
            // The product is cut down to an integer: for example, a Damage of 25 with DamageMult
            // 1.5 gives 37.5, which becomes 37.
            int damageValue = (int)(bullet.Damage*DamageMult);
            damageManage.ApplyDamage(damageValue, bullet.transform.forward * bullet.HitForce, finalDistance,Suffix);
        }

        AddAudio(hit.point);
        base.OnHit(hit, bullet);
    }
}
