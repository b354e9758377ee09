/*
 * Runs one level-select button: Start hides the loading screen and shows the locked or unlocked
 * look, and LoadLevel only loads while unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelScreenManager : MonoBehaviour {

	public Sprite lockImage;
	public Sprite unlockImage;
	public GameObject loadingScreen;
	public bool isLocked = true;
	// Use this for initialization
	void Start () {
		if (loadingScreen.activeSelf) {
			loadingScreen.SetActive(false);
		}
		if (isLocked) {
			gameObject.GetComponent<Image>().sprite = lockImage;
			gameObject.GetComponent<Button>().enabled = false;
		}else {
			gameObject.GetComponent<Image>().sprite = unlockImage;
			gameObject.GetComponent<Button>().enabled = true;
		}
	}
	public void LoadLevel (int level) {
		 if (!isLocked) {
			loadingScreen.SetActive(true);
			// The scene index is one past the level, so level 0 loads build index 1.
			Application.LoadLevel (level+1);
			}
		}
}
