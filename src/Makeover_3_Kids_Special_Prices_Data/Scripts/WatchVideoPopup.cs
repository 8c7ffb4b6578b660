/*
 * Shows the item that InAppPurchases holds as the one to unlock, read once in Start, and offers
 * either an incentivized ad or closing. Both buttons play the click sound and pop this popup
 * first; closing also toggles the SurprizeBox.
 */
using UnityEngine;

public class WatchVideoPopup : BasePanel
{
    public UILabel itemText;
    public UITexture itemTexture;

    /**************************************************/
    // UNITY CALLBACKS
    // Use this for initialization
    void Start()
    {
        itemText.text = Singleton<InAppPurchases>.Instance.itemToUnlockText;
        itemTexture.mainTexture = Singleton<InAppPurchases>.Instance.itemToUnlockTexture;
    }

    /**************************************************/
    // INCOMING CALLBACKS
    public void OnWatchVideoClicked()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();

        // Popping before the ad lets a panel opened by the ad's outcome land on the panel below,
        // not on this popup.
        GameNavigationController.Instance.PopMenu();

        AdvertisementManager.Instance.ShowAd(eAdsLoop.INCENTIVIZED);
    }

    public void OnCloseButtonClicked()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();

        GameNavigationController.Instance.PopMenu();

        Singleton<SurprizeBox>.Instance.ToggleSurprizeBoxClicked();
    }
}
