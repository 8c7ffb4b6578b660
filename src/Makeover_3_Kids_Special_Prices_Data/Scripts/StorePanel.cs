/*
 * Store popup listing two unlockable items, character "2" and main category "4", along with an
 * unlock-everything purchase and a restore button. Start greys out and disables the watch-video
 * button of each item already unlocked, and it disables the buy button once everything is
 * unlocked. Clicking a locked item's button pops the store, fills InAppPurchases with the item, a
 * label and a texture, and shows an incentivized ad.
 */
using UnityEngine;
using System.Collections.Generic;

public class StorePanel : BasePanel 
{
	private List<BaseItem> categoriesList;

	public UITexture[] watchVideoButtons;

	public Texture[] itemsTextures;

	public UIButton buyButton;

	public Texture watchButtonGreyed;
	public Texture buyButtonGreyed;

	void Awake()
	{
		// Created in Awake so the list exists before Start adds to it.
		categoriesList = new List<BaseItem>();
	}


	// Use this for initialization
	void Start () 
	{
        GoogleAnalytics.LogScreenView("StoreScreen");
		categoriesList.Add(Singleton<GameManager>.Instance.charactersDictionary["2"]);
		
		categoriesList.Add(Singleton<GameManager>.Instance.mainCategoryDictionary["4"]);
		
		// watchVideoButtons and itemsTextures are indexed by list position, so index 0 is the
		// character and index 1 the main category.
		for(int i=0;i<categoriesList.Count;i++)
		{
			if(!categoriesList[i].isLocked)
			{
				watchVideoButtons[i].mainTexture = watchButtonGreyed;

				watchVideoButtons[i].transform.GetComponent<UIButton>().isEnabled = false;
			}
		}

		if(Singleton<InAppPurchases>.Instance.EverythingUnlocked)
		{
			buyButton.isEnabled = false;
			buyButton.transform.GetComponent<UITexture>().mainTexture = buyButtonGreyed;
		}
	}

	public void OnCategoryOneClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		// The store is popped before the lock check, so the click closes it even when the item is
		// already unlocked.
		GameNavigationController.Instance.PopMenu();

		if(categoriesList[0].isLocked)
		{
			Singleton<InAppPurchases>.Instance.itemToUnlockText = "Character";
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture = itemsTextures[0];
			Singleton<InAppPurchases>.Instance.itemToUnlock = categoriesList[0];

			AdvertisementManager.Instance.ShowAd(eAdsLoop.INCENTIVIZED);
		}
	}

	public void OnCategoryTwoClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		GameNavigationController.Instance.PopMenu();

		if(categoriesList[1].isLocked)
		{
			Singleton<InAppPurchases>.Instance.itemToUnlockText = "Girl Shoes";
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture = itemsTextures[1];
			Singleton<InAppPurchases>.Instance.itemToUnlock = categoriesList[1];

			AdvertisementManager.Instance.ShowAd(eAdsLoop.INCENTIVIZED);
		}
	}

	public void OnCategoryThreeClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		GameNavigationController.Instance.PopMenu();

		if(categoriesList[2].isLocked)
		{
			Singleton<InAppPurchases>.Instance.itemToUnlockText = "Bacons Category";
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture = itemsTextures[2];
			Singleton<InAppPurchases>.Instance.itemToUnlock = categoriesList[2];

			AdvertisementManager.Instance.ShowAd(eAdsLoop.INCENTIVIZED);
		}
	}

	public void OnUnlockEverythingClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		GameNavigationController.Instance.PopMenu();
		
		Singleton<InAppPurchases>.Instance.purchaseEverything();
	}

	public void OnCloseButtonClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		GameNavigationController.Instance.PopMenu();
	}

	public void OnRestoreButtonClicked()
	{
		// Only forwards to InAppPurchases; unlike the other buttons it plays no sound and leaves
		// the store open.
		Singleton<InAppPurchases>.Instance.RestorePurchases();
	}
}
