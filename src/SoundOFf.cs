/*
 * Mutes the assigned AudioSource whenever the PlayerPrefs string MusicOff equals "true". It
 * rechecks every frame, so a change made elsewhere mutes or unmutes it straight away.
 */
using UnityEngine;

public class SoundOFf : MonoBehaviour {

    public AudioSource Clip;
		void Start (){
        if (PlayerPrefs.GetString("MusicOff") == "true")
        {
            Clip.mute = true;
        }
    }

    void Update()
    {
        if (PlayerPrefs.GetString("MusicOff") == "true")
        {
            Clip.mute = true;
        }
        else
        {
            Clip.mute = false;
        }
    } 
}
