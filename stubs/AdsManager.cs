// A plain stand-in for the ad network: no ad is loaded or shown, it only writes which ad would be.
using UnityEngine;

public class AdsManager : MonoBehaviour {

    public static AdsManager instance;

    void Awake()
    {
        instance = this;
    }

    public void showInterstitialAd()
    {
        Debug.Log("[ad] interstitial ad shown");
    }

    // 끝까지 본 광고로 보상: 이어하기
    public void ShowRewardBasedAd()
    {
        Debug.Log("[ad] rewarded ad shown, watched to the end");
        MainGame.instance.reStartGame(true);
    }
}
