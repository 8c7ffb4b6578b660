/*
 * Character selection screen. Start shows a banner, resets GameManager.characterNumber to 0, and
 * hides the first child of each grid entry whose character is unlocked. Choosing an unlocked
 * character stores its number and pushes the spa scene after 1.5 seconds. Choosing a locked
 * character passes it to InAppPurchases and opens the watch-video popup.
 */
using UnityEngine;

public class SelectionScreenPanel : BasePanel 
{
    private BaseItem itemToUnlock;

    public GameObject selectionGrid;
    
    public GameObject[] charactersInGrid;

    /**************************************************/
    // UNITY CALLBACKS
    // Use this for initialization
    void Start() 
    {
        AdvertisementManager.Instance.ShowBannerAd();

        Singleton<GameManager>.Instance.characterNumber = 0;

        GoogleAnalytics.LogScreenView("Selection Screen");

        if(AdvertisementManager.Instance.firstSessionPlayed)
        {
            // The interstitial ad waits three seconds and runs only once a session has already
            // been played. Invoke finds ShowAd by name, so renaming that method silently stops the
            // call.
            Invoke("ShowAd", 3);
        }

        Singleton<SoundManager>.Instance.PlayMenuBackgroundSound();

        InitializeCharactersArray();
    }
    
    public void InitializeCharactersArray()
    {
        int index = 0;
        foreach (string item in Singleton<GameManager>.Instance.charactersDictionary.Keys)
        {
            if(!Singleton<GameManager>.Instance.charactersDictionary[item].isLocked)
            {
                // Unlocked characters are activated as well as losing child 0, and
                // charactersInGrid must follow the dictionary's key order.
                charactersInGrid[index].SetActive(true);
                charactersInGrid[index].transform.GetChild(0).gameObject.SetActive(false);
            }
            index++;
        }
    }

    /**************************************************/
    // INCOMING CALLBACKS
    public void OnCharacterSelection(GameObject characterName)
    {
        itemToUnlock = Singleton<GameManager>.Instance.charactersDictionary[characterName.name];

        if (!Singleton<GameManager>.Instance.charactersDictionary[characterName.name].isLocked)
        {
            EmitSlectionParticle.Instance.EmitTheParticles();

            // The name is both the dictionary key and the character number that MakeOverPanel
            // reads. For example, "1" later selects the head and boy textures at index 1.
            int index = int.Parse(characterName.name);
            Singleton<GameManager>.Instance.characterNumber = index;

            // The 1.5 second delay leaves the selection particles on screen before the spa panel
            // is pushed.
            Invoke("SwitchPanel", 1.5f);
        }
        else
        {
            Singleton<InAppPurchases>.Instance.itemToUnlock = itemToUnlock;
            Singleton<InAppPurchases>.Instance.itemToUnlockText = "Characters";
            Singleton<InAppPurchases>.Instance.itemToUnlockTexture = characterName.gameObject.GetComponent<UITexture>().mainTexture;

            GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopup);
        }
    }    

    public void SwitchPanel()
    {
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.SpaScene);
    }

    public void ActiveCenterOnChild()
    {
        selectionGrid.GetComponent<UICenterOnChild>().enabled = true;
    }

    /**************************************************/
    // INTERNAL METHODS
    private void ShowAd()
    {
        AdvertisementManager.Instance.ShowAd(eAdsLoop.MAINMENU);
    }

    /**************************************************/
    // OUTGOING CALLBACKS
    private void UpdateUIChanges()
    {
        InitializeCharactersArray();
    }
}
