/// <summary>
/// PlayerPrefs keys and coin values shared by the game's scripts.
/// </summary>
public static class SharedPreferences
{
    /// <summary>
    /// Keys for PlayerPrefs, which both read and write them.
    /// </summary>
    public const string CoinsCurrency = "CoinsCurrency";
    public const string PlayerScore = "PlayerScore";
    public const string EarnedCoinsInThisMission = "EarnedCoinsInThisMission";
    public const string GameOverCounter = "GameOverCounter";
    public const string InstalledFirstTime = "InstalledFirstTime";
    public const string QualitySetingNo = "QualitySetingNo";
    public const string SelectedControls = "SelectedControls";

    public const string GunSelected = "GunSelected";
    /// <summary>
    /// Each purchase key has a stored name that differs from its constant's name.
    /// </summary>
    public const string GunTwoPurchased = "canUseGun2";
    public const string GunThreePurchased = "canUseGun3";
    public const string GunFourPurchased = "canUseGun4";
    public const string GunFivePurchased = "canUseGun5";
    public const string GunSixPurchased = "canUseGun6";

    /// <summary>
    /// RewaredStatus stores which reward is pending. AdManager grants the shield only when it
    /// equals AddRewardShield.
    /// </summary>
    public const string RewaredStatus = "RewaredStatus";
    public const string AddRewardShield = "AddRewardShield";
    public const string Reset_RewaredStatus = "Reset_RewaredStatus";
    public const string Shieldenabled = "Shieldenabled";

    /// <summary>
    /// Coin amounts, not keys.
    /// </summary>
    public const int CoinsOnEnemeyCount = 25;
    public const int ThisMissionWinsCoins = 1000;

    /// <summary>
    /// The one mutable member. Being static, it keeps its value across scene loads for as long as
    /// the process runs.
    /// </summary>
    public static string selectedSceneName;
}
