// Stand-in for the ad service: not an ad network. It logs what was asked and shows nothing.
using UnityEngine;

public class AdsManager
{
    public static readonly AdsManager instance = new AdsManager();

    public void ShowThisSceneAds(int scene) => Debug.Log("Ads: scene ad " + scene + " asked for, none shown");
    public void RateUs() => Debug.Log("Ads: rate us asked for, nothing opened");
    public void MoreGames() => Debug.Log("Ads: more games asked for, nothing opened");
}
