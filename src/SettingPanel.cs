/*
 * Settings screen that restores the saved quality level and control scheme on start, switches
 * controls between joystick, tilt or both, and steps the quality level up or down. Each choice
 * goes to PlayerPrefs: the control number plus separate accelerometer and joystick flags, and the
 * quality index, which also picks the label from Qualitynames. Button sprites are swapped so only
 * the chosen control shows its active image.
 */
#region

using UnityEngine;
using UnityEngine.UI;

#endregion

public class SettingPanel : MonoBehaviour
{
    public Sprite Active_JoyStick;
    public Sprite Active_Tilt;
    public Sprite Active_Both;

    public Sprite Disable_JoyStick;
    public Sprite Disable_Tilt;
    public Sprite Disable_Both;

    public GameObject JoyStick;
    public GameObject Tilt;
    public GameObject Both_Joy_Tilt;
    public GameObject SettingScreen;


    public AudioSource My_Audio_Source;
    public AudioClip Button_Sound;

    public Image Img_JoyStick;
    public Image Img_Tilt;
    public Image Img_Both_Joy_Tilt;
    public Text QualityText;
    public GameObject QualityBack;
    public GameObject QualityNext;

    int i;
    /// <summary>
    /// Labels are indexed by the QualitySettings level, so there must be an entry for every level
    /// the project defines.
    /// </summary>
    public string[] Qualitynames = { "Fastest", "Fast", "Simple" , "Good", "Beautifull", "Fantastic" };
    void Start()
    {
        // A missing key reads as 0, the lowest level, and passing true applies expensive changes
        // such as anti-aliasing at once.
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt(SharedPreferences.QualitySetingNo), true);
        QualityText.text = (Qualitynames[PlayerPrefs.GetInt(SharedPreferences.QualitySetingNo)]);

        // With no saved choice this is 0, which matches no branch: no sound plays and no sprite
        // changes, but 0 is still written back.
        ControlSelection(PlayerPrefs.GetInt(SharedPreferences.SelectedControls));
    }
    public void OnclickBackButton()
    {

        My_Audio_Source.PlayOneShot(Button_Sound);
        SettingScreen.SetActive(false);
    }
    // Control selection.
    public void ControlSelection(int value)
    {
        if (value == 1)
        {
            My_Audio_Source.PlayOneShot(Button_Sound);
            Debug.Log("++ Selected Controls BOTH");
            PlayerPrefs.SetInt("IsAccelerometerEnabled", 1);
            PlayerPrefs.SetInt("IsJStickEnabled", 1);
            Img_Both_Joy_Tilt.sprite = Active_Both;
            Img_Tilt.sprite = Disable_Tilt;
            Img_JoyStick.sprite = Disable_JoyStick;
        }
        if (value == 2)
        {
            My_Audio_Source.PlayOneShot(Button_Sound);
            Debug.Log("++ Selected Controls ACCELEROMETER");
            PlayerPrefs.SetInt("IsAccelerometerEnabled", 1);
            PlayerPrefs.SetInt("IsJStickEnabled", 0);
            Img_Both_Joy_Tilt.sprite = Disable_Both;
            Img_Tilt.sprite = Active_Tilt;
            Img_JoyStick.sprite = Disable_JoyStick;
        }
        if (value == 3)
        {
            My_Audio_Source.PlayOneShot(Button_Sound);
            Debug.Log("++ Selected Controls JOYSTICK");
            PlayerPrefs.SetInt("IsAccelerometerEnabled", 0);
            PlayerPrefs.SetInt("IsJStickEnabled", 1);
            Img_Both_Joy_Tilt.sprite = Disable_Both;
            Img_Tilt.sprite = Disable_Tilt;
            Img_JoyStick.sprite = Active_JoyStick;
        }
        PlayerPrefs.SetInt(SharedPreferences.SelectedControls, value);
        Debug.LogError("Selected Control Number" + PlayerPrefs.GetInt(SharedPreferences.SelectedControls));
    }
    void Update()
    {

    }
    public void QuaityIncrease()
    {
        // The level is read back after the change, so the label and the saved value match what
        // Unity actually applied.
        QualitySettings.IncreaseLevel(true);
        Debug.LogError("QualityLevel Inc : " + QualitySettings.GetQualityLevel());
        QualityText.text = (Qualitynames[QualitySettings.GetQualityLevel()]);
        PlayerPrefs.SetInt(SharedPreferences.QualitySetingNo, QualitySettings.GetQualityLevel());
    }
    public void QuaityDecrease()
    {
        QualitySettings.DecreaseLevel(true);
        Debug.LogError("QualityLevel Dec : " + QualitySettings.GetQualityLevel());
        QualityText.text = (Qualitynames[QualitySettings.GetQualityLevel()]);
        PlayerPrefs.SetInt(SharedPreferences.QualitySetingNo, QualitySettings.GetQualityLevel());
    }
}
