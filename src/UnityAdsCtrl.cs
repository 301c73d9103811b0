using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the rewarded ad that GameUI asks for on every second start.
/// </summary>
public class UnityAdsCtrl : MonoBehaviour
{
    public static UnityAdsCtrl instance;
    void Awake()
    {
        instance = this;
    }

    public void ShowRewardedAd()
    {
        Advertisement.Show("rewardedVideo");
    }
}
