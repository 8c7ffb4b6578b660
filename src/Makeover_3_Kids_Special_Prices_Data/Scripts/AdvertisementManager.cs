/*
 * Records on Awake whether the game has started before, and exposes the ad calls. ShowAd shows an
 * interstitial for the main menu loop. For the incentivized loop it shows a rewarded video, and
 * its callback either pushes the try-later popup or does four things: unlocks InAppPurchases'
 * itemToUnlock, pushes the congratulations popup, broadcasts UpdateUIChanges to the open panels,
 * and rewards through SurprizeBox.
 */
using UnityEngine;

public class AdvertisementManager : MonoBehaviour
{
    public static AdvertisementManager Instance;

    // False on the game's first start, true on every later one.
    public bool firstSessionPlayed;

    /**************************************************/
    // UNITY CALLBACKS
    void Awake()
    {
        Instance = this;

        // The flag is read before it is written, so only the very first start sees false.
        firstSessionPlayed = PlayerPrefs.GetInt("FIRST_SESSION_PLAYED", 0) == 1;
        PlayerPrefs.SetInt("FIRST_SESSION_PLAYED", 1);
        PlayerPrefs.Save();
    }

    /**************************************************/
    // INCOMING CALLBACKS
    public void ShowBannerAd()
    {
        AdNetwork.ShowBanner();
    }

    public void ShowAd(eAdsLoop adsLoop)
    {
        if (adsLoop == eAdsLoop.MAINMENU)
        {
            AdNetwork.ShowInterstitial();
        }
        else if (adsLoop == eAdsLoop.INCENTIVIZED)
        {
            AdNetwork.ShowRewardedVideo(watched =>
            {
                if (!watched)
                {
                    GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.TryLaterVideoPopup);
                    return;
                }
                Singleton<InAppPurchases>.Instance.itemToUnlock.isLocked = false;

                GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.StoreCongratzPopup);
                GameNavigationController.Instance.gameObject.BroadcastMessage("UpdateUIChanges");

                Singleton<SurprizeBox>.Instance.RewardUser();
            });
        }
    }
}
