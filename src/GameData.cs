using UnityEngine;

/// <summary>
/// Links of the menu and game-over scenes, set in the Inspector.
/// </summary>
public class GameData : MonoBehaviour
{
    public string FBPageLink;
    public string packageURL;
    public string MoreGames;
    public string leaderBoardID;

    static GameData instance;

    public static GameData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(GameData)) as GameData;
            }
            return instance;
        }
    }
}
