/*
 * Buys or restores the single "unlock everything" product through BillingService, and both calls
 * report to OnEverythingPurchased. On success it unlocks every item of GameManager's seven
 * dictionaries and sets the EVERYTHING_UNLOCKED flag that EverythingUnlocked reads. It then opens
 * the congratulations popup and broadcasts UpdateUIChanges to the open panels. The itemToUnlock
 * fields describe one item for a rewarded video to unlock.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppPurchases : MonoBehaviour
{
    private const string UNLOCK_EVERYTHING_ID = Constants.GAME_BUNDLE_ID + ".unlockeverything";

    public BaseItem itemToUnlock;
    public string itemToUnlockText;
    public Texture itemToUnlockTexture;

    public bool EverythingUnlocked
    {
        get
        {
            return PlayerPrefs.GetInt("EVERYTHING_UNLOCKED", 0) == 1;
        }
    }

    /**************************************************/
    // INCOMING CALLBACKS
    public void purchaseEverything()
    {
        BillingService.Purchase(UNLOCK_EVERYTHING_ID, OnEverythingPurchased);
    }

    public void RestorePurchases()
    {
        BillingService.RestorePurchases(UNLOCK_EVERYTHING_ID, OnEverythingPurchased);
    }

    /**************************************************/
    // INTERNAL METHODS
    private void OnEverythingPurchased(bool paid)
    {
        // A failed or cancelled purchase changes nothing.
        if (!paid)
        {
            return;
        }

        GameManager gameManager = Singleton<GameManager>.Instance;
        foreach (Dictionary<string, BaseItem> items in new[] { gameManager.charactersDictionary, gameManager.mainCategoryDictionary,
            gameManager.boyShirtDictionary, gameManager.boyPantsDictionary, gameManager.boyShoesDictionary,
            gameManager.girlDressDictionary, gameManager.girlShoesDictionary })
        {
            foreach (BaseItem item in items.Values)
            {
                // Each setter saves PlayerPrefs, so every item is written as it unlocks.
                item.isLocked = false;
            }
        }
        PlayerPrefs.SetInt("EVERYTHING_UNLOCKED", 1);
        PlayerPrefs.Save();

        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.StoreCongratzPopup);
        GameNavigationController.Instance.gameObject.BroadcastMessage("UpdateUIChanges");
    }
}
