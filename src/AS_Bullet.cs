using UnityEngine;

/// <summary>
/// The bullet of a gun: its damage, push and where the shot began.
/// </summary>
public class AS_Bullet : MonoBehaviour
{
    public int Damage;
    public float HitForce;

    [HideInInspector]
    public Vector3 pointShoot;
}
