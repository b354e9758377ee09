/*
 * Every frame, shows the zoom slider and crosshair only while the current gun of the sibling
 * GunHanddle is zooming. DoZoom copies the slider value, as an int, into that gun's IndexZoom and
 * plays a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// SCROLLBAR ZOOMING.
/// </summary>

public class ScrollbarZooming : MonoBehaviour
{
	public GameObject slider;
	public GameObject zoomingCrosshair;
	Slider sliderScript;
	GunHanddle gunHandle;
	public AudioClip ZoomingSound;

	private int previousValue;

	void Start ()
	{
		gunHandle = gameObject.GetComponent <GunHanddle> ();
		sliderScript = slider.GetComponent <Slider> ();

		previousValue = (int)sliderScript.value;
		slider.SetActive (false);
		zoomingCrosshair.SetActive (false);
	}

	void Update ()
	{
		if (gunHandle.CurrentGun.Zooming == true && slider.activeSelf == false) 
		{
			slider.SetActive (true);
			zoomingCrosshair.SetActive (true);
		}

		if (gunHandle.CurrentGun.Zooming == false && slider.activeSelf == true) 
		{
			slider.SetActive (false);
			zoomingCrosshair.SetActive (false);
		}
	}
	// Do zoom according to slider value.
	public void DoZoom ()
	{
		// The cast truncates, so a slider value of 2.7 sets index 2.
		gunHandle.CurrentGun.IndexZoom = (int)sliderScript.value;
		gameObject.GetComponent<AudioSource> ().PlayOneShot (ZoomingSound);
	}
}
