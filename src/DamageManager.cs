using UnityEngine;

/// <summary>
/// Hit points of an enemy; at none left it dies once and is removed.
/// </summary>
public class DamageManager : MonoBehaviour
{
    public int HP = 100;

    private bool isDead = false;

    // suffix: 1 = head, 2 = heart.
    public void ApplyDamage(int damage, Vector3 velocity, float distance, int suffix)
    {
        HP -= damage;
        if (HP > 0 || isDead)
            return;

        isDead = true;
        MissionManager.Instance.EnemyGotShot(gameObject, suffix == 1, suffix == 2);

        TutorialController tutorial = FindObjectOfType<TutorialController>();
        if (tutorial != null && tutorial.isTutorialActive)
            tutorial.EnemyGotShot();

        Destroy(gameObject);
    }
}
