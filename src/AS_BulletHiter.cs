/*
 * Marks a collider that GunHanddle.Shoot counts as a hit. Awake defaults RootObject to the
 * hierarchy root, whose AudioSource plays HitSound in AddAudio. OnHit pushes the hit rigidbody
 * along the bullet's forward axis by HitForce.
 */
using UnityEngine;

/// <summary>
/// A collider that bullets can hit; pushes the hit rigidbody.
/// </summary>
public class AS_BulletHiter : MonoBehaviour
{
    public GameObject RootObject;
    public AudioClip HitSound;

    protected void Awake()
    {
        if (RootObject == null)
            RootObject = transform.root.gameObject;
    }

    public void AddAudio(Vector3 point)
    {
        AudioSource audioSource = RootObject.GetComponent<AudioSource>();
        if (audioSource != null)
            audioSource.PlayOneShot(HitSound);
    }

    public virtual void OnHit(RaycastHit hit, AS_Bullet bullet)
    {
        // A collider without a rigidbody gets no push.
        if (hit.rigidbody != null)
            hit.rigidbody.AddForce(bullet.transform.forward * bullet.HitForce);
    }
}
