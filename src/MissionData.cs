/*
 * Holds one mission scene's settings. Awake copies the level picked on the level screen into
 * missionNum and thisLevel. A mission counts as completed once NextMissionNum is greater than
 * missionNum. Instance finds the scene's MissionData on first use and keeps it.
 */
using UnityEngine;

/// <summary>
/// Settings of one mission scene and the saved progress of the level map.
/// </summary>
public class MissionData : MonoBehaviour
{
    public enum GameOverCondition
    {
        DefendYourMDeer,
        HeadShot,
        HeartShot,
        DontLettargetToPass,
        Dont_Miss_3_Shot,
        Dont_Miss_3_C_Shot
    }

    public float missionTime;
    public int targetHunt;
    public float EnemySharkSpeed;
    public GameOverCondition gameOverCondition;

    [HideInInspector]
    public int missionNum;

    static MissionData instance;

    public static MissionData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(MissionData)) as MissionData;
            }
            return instance;
        }
    }

    void Awake()
    {
        // The level picked on the level screen.
        missionNum = PlayerPrefs.GetInt("ButtonNumber");
        PlayerPrefs.SetInt("thisLevel", missionNum);
    }

    public bool isMissionCompleted
    {
        get
        {
            // For example, with missionNum 3, a NextMissionNum of 4 means completed, while 3 does
            // not.
            return PlayerPrefs.GetInt("NextMissionNum") > missionNum;
        }
        set
        {
            // Setting true writes missionNum + 1. Setting false is ignored, so progress never goes
            // back.
            if (value)
                PlayerPrefs.SetInt("NextMissionNum", missionNum + 1);
        }
    }
}
