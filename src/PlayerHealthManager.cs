/*
 * Tracks player health against a maximum and shows it as a fill ratio on a UI image. Once health
 * reaches zero it flags a lost game on MissionManager. A test coroutine deals random damage every
 * three seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// PLAYER HEALTH MANAGER.
/// </summary>

public class PlayerHealthManager : MonoBehaviour
{
	public float playerMaxHealth;
	public Image healthBar;
	private float currentHealth;

	void Start ()
	{
		currentHealth = playerMaxHealth;
		healthBar.fillAmount = currentHealth / playerMaxHealth;

		StartCoroutine (HealthTest ());
	}
	// Decrease health.
	public void DecreaseHealth (float damage)
	{
		// Health is not clamped, so it can drop below zero, and each further hit sets the lost
		// flags again.
		currentHealth -= damage;
		healthBar.fillAmount = currentHealth / playerMaxHealth;

		if (currentHealth <= 0)
		{

		    MissionManager.Instance.gameoverTag = MissionManager.GameoverTag.YouLost;
		    MissionManager.Instance.gameLostReason = MissionManager.GameLostReason.YouKilled;
        }
    }
	// Increase health.
	public void IncreaseHealth (float increaseAmount)
	{
		currentHealth += increaseAmount;
		healthBar.fillAmount = currentHealth / playerMaxHealth;
	}

	IEnumerator HealthTest()
	{
		yield return new WaitForSeconds (3);
		DecreaseHealth (Random.Range (0.5f, 50));
		StopCoroutine (HealthTest ());
		StartCoroutine (HealthTest ());
	}
}
