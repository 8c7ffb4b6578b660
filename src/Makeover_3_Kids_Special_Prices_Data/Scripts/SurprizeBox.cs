/*
 * Timed surprise icon that offers the next locked item from a fixed list, character "2" and then
 * main category "4". The search position is kept in PlayerPrefs under SBOX_ITEMS, so items already
 * unlocked are skipped. Start hides the icon and, if something is still locked, schedules it to
 * appear after 10 or 25 seconds. Once shown, it stays up for 20 seconds before shrinking and
 * hiding.
 */
using UnityEngine;
using System.Collections.Generic;

public class SurprizeBox : MonoBehaviour 
{
	public string[] categoriesText;
	public Texture[] categoriesTextures;

	private bool surprizeBoxUsed;

	private bool surprizeBoxClick;

	private int surprizeBoxItemIndex;

	private List<BaseItem> itemsToUnlock;
	private int itemsToUnlockCount;

	// Use this for initialization
	void Start () 
	{
		itemsToUnlock = new List<BaseItem>();
		itemsToUnlock.Add (Singleton<GameManager>.Instance.charactersDictionary["2"]);
		itemsToUnlock.Add (Singleton<GameManager>.Instance.mainCategoryDictionary["4"]);

		itemsToUnlockCount = itemsToUnlock.Count;

		int index = 0;
		// Finds the first locked item. With item 0 unlocked and item 1 locked, index ends at 1;
		// with both unlocked, it equals the count and nothing is scheduled.
		for(;index<itemsToUnlockCount;index++)
		{
			if(itemsToUnlock[index].isLocked)
			{
				break;
			}
		}
		
		PlayerPrefs.SetInt("SBOX_ITEMS", index);
		PlayerPrefs.Save();
		
		gameObject.SetActive(false);
		
		if(index<itemsToUnlockCount)
		{
			if(!surprizeBoxUsed)
			{
				if(AdvertisementManager.Instance.firstSessionPlayed)
				{
					Invoke("TurnOnIcon",10);
				}
				else
				{
					Invoke("TurnOnIcon",25);
				}
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	void TurnOnIcon()
	{
		EmitShineParticles.Instance.EmitTheParticles();
				
		gameObject.SetActive(true);

		Invoke("TurnOffIcon", 20);
	}

	void TurnOffIcon()
	{
		gameObject.GetComponent<TweenScale>().PlayReverse();
		
		Invoke("TurnOffSurprizeBox", 1);
	}

	public void OnSurprizeBoxClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

        surprizeBoxClick = true;

		int index = PlayerPrefs.GetInt("SBOX_ITEMS",0);
		
		// Resumes from the saved position and skips items unlocked since then; categoriesText and
		// categoriesTextures must line up with itemsToUnlock.
		for(;index<itemsToUnlockCount;index++)
		{
			if(itemsToUnlock[index].isLocked)
			{
				break;
			}
		}
		
		PlayerPrefs.SetInt("SBOX_ITEMS", index);
		PlayerPrefs.Save();

		if(index<itemsToUnlockCount)
		{
			Singleton<InAppPurchases>.Instance.itemToUnlock = itemsToUnlock[index];
			Singleton<InAppPurchases>.Instance.itemToUnlockText = categoriesText[index];
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture = categoriesTextures[index];

			// The position after the offered item, which only RewardUser writes to PlayerPrefs.
			surprizeBoxItemIndex = index+1;

			GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopup);
		}
	}

	public void TurnOffSurprizeBox()
	{
		surprizeBoxUsed = true;
		gameObject.SetActive(false);
	}

    public void RewardUser()
    {
        // Rewards only when this box opened the popup: the click sets surprizeBoxClick and
        // ToggleSurprizeBoxClicked clears it.
        if (surprizeBoxClick)
        {
            PlayerPrefs.SetInt("SBOX_ITEMS",surprizeBoxItemIndex);
            TurnOffSurprizeBox();
        }
    }

    public void ToggleSurprizeBoxClicked()
    {
        if (surprizeBoxClick)
        {
            surprizeBoxClick = false;
        }
    }
}
