/*
 * Drives the dress-up screen for a girl and a boy figure. Start picks the head and boy textures
 * from GameManager.characterNumber, clears any outfit names stored in GameManager, and hides the
 * first child of each grid entry whose dictionary item is unlocked. Clicking an unlocked grid item
 * loads its texture from Resources onto the matching body slot and records its name in
 * GameManager. Clicking a locked item hands it to InAppPurchases and pushes the watch-video popup.
 * A "bin" entry in each clothing grid clears that slot. Grid arrays are matched to dictionary
 * entries by position, so their order must follow each dictionary's key order.
 */
using UnityEngine;

public class MakeOverPanel : BasePanel 
{
    /// <summary>
    /// Last item looked up by a click handler. It is set before the lock check, so it holds the
    /// clicked item whether or not that item turns out to be locked, and it is what gets passed to
    /// InAppPurchases.
    /// </summary>
    private BaseItem itemToUnlock;

    public UITexture girlHead;
    public UITexture boy;
    /// <summary>
    /// Index 0 shows the dress and index 1 the shoes; the girl handlers write only these two slots.
    /// </summary>
    public UITexture[] GirlbodyItems;
    /// <summary>
    /// Index 0 is the shirt, 1 the pants and 2 the shoes, so this array needs at least three
    /// entries.
    /// </summary>
    public UITexture[] boyBodyItems;

    /// <summary>
    /// Indexed by the integer name of a main-category button; OnClickBoyTableItem leaves exactly
    /// one of these active at a time.
    /// </summary>
    public GameObject[] subBoyGrids;
    public GameObject[] subGirlGrids;
    public GameObject subGridbg;

    private bool girlDressUsed;
    private bool girlShoesUsed;

    private bool BoyShoesUsed;
    private bool BoyPantsUsed;
    private bool BoyShirtsUsed;

    public GameObject nextButton;

    /// <summary>
    /// Each entry lines up with the dictionary key at the same enumeration position. The Initialize
    /// methods hide child 1 of these entries, and child 0 of the clothing grid entries, when the
    /// matching item is unlocked.
    /// </summary>
    public GameObject[] mainCatInGrid;
    public GameObject[] girlDressInGrid;
    public GameObject[] girlShoesInGrid;
    public GameObject[] BoyShoesInGrid;
    public GameObject[] BoyPantsInGrid;
    public GameObject[] BoyShirtsInGrid;
    public GameObject mainGrid;

    private bool girlDressScrollcheck;
    private bool girlShoesScrollcheck;

    private bool BoyShoesScrollcheck;
    private bool BoyPantsScrollcheck;
    private bool BoyShirtsScrollcheck;

    /// <summary>
    /// Size used for every shirt except the one named "5", which gets the lastBoyShirt size
    /// instead. Shirts are sized explicitly rather than with MakePixelPerfect, and Start overwrites
    /// these public values, so Inspector values for them do not survive.
    /// </summary>
    public int allBoyShirtHeight;
    public int allBoyShirtWidth;

    public int lastBoyShirtHeight;
    public int lastBoyShirtWidth;

    private int pantDepthabove;
    private int pantDepthDown;

    /// <summary>
    /// Local positions for the girl head, one for each characterNumber 0, 1 and 2, assigned in
    /// Start.
    /// </summary>
    private Vector3 girl1HeadPosition;
    private Vector3 girl2HeadPosition;
    private Vector3 girl3HeadPosition;

    public Texture[] girlsHeadsTexture;
    public Texture[] boyTexture;

    /**************************************************/
    // UNITY CALLBACKS
    // Use this for initialization
    void Start() 
    {
        Singleton<SoundManager>.Instance.PlayEndGameSound();

        // Shirts are 178 x 216 in general, and shirt "5" is 171 x 208.
        allBoyShirtHeight = 216;
        allBoyShirtWidth = 178;

        lastBoyShirtHeight = 208;
        lastBoyShirtWidth = 171;

        pantDepthabove = 5;
        pantDepthDown = 3;

        girl1HeadPosition = new Vector3(1.7f, 228.3f, 0f);
        girl2HeadPosition = new Vector3(-13.5f, 195.5f, 0f);
        girl3HeadPosition = new Vector3(15.2f, 224.0f, 0f);

        // characterNumber picks index 0, 1 or 2 of both texture arrays and the matching head
        // position; any other value leaves the head and boy as set in the scene. MakePixelPerfect
        // resizes each widget to its new texture before the head is moved.
        if (Singleton<GameManager>.Instance.characterNumber == 0)
        {
            girlHead.mainTexture = girlsHeadsTexture[0];
            girlHead.MakePixelPerfect();

            girlHead.transform.localPosition = girl1HeadPosition;

            boy.mainTexture = boyTexture[0];
            boy.MakePixelPerfect();
        }
        else if (Singleton<GameManager>.Instance.characterNumber == 1)
        {
            girlHead.mainTexture = girlsHeadsTexture[1];
            girlHead.MakePixelPerfect();

            girlHead.transform.localPosition = girl2HeadPosition;

            boy.mainTexture = boyTexture[1];
            boy.MakePixelPerfect();
        }
        else if (Singleton<GameManager>.Instance.characterNumber == 2)
        {
            girlHead.mainTexture = girlsHeadsTexture[2];
            girlHead.MakePixelPerfect();

            girlHead.transform.localPosition = girl3HeadPosition;

            boy.mainTexture = boyTexture[2];
            boy.MakePixelPerfect();
        }

        // Each visit starts with nothing worn. The outfit names in GameManager are nulled too, so
        // no name from an earlier visit remains after the click handlers' writes.
        girlDressUsed = false;
        girlShoesUsed = false;

        BoyShoesUsed = false;
        BoyPantsUsed = false;
        BoyShirtsUsed = false;

        girlDressScrollcheck = false;
        girlShoesScrollcheck = false;

        BoyShoesScrollcheck = false;
        BoyPantsScrollcheck = false;
        BoyShirtsScrollcheck = false;

        Singleton<GameManager>.Instance.boyShirtName = null;
        Singleton<GameManager>.Instance.boyPantName = null;
        Singleton<GameManager>.Instance.boyShoesName = null;
        
        Singleton<GameManager>.Instance.girlDressName = null;
        Singleton<GameManager>.Instance.girlShoesName = null;

        // These run after the reset and only hide overlays of unlocked items. Each grid array must
        // have at least as many entries as its dictionary has keys, or the indexing throws
        // IndexOutOfRangeException.
        InitializeBoyShirtArray();
        InitializeBoyPantsArray();
        InitializeBoyShoesArray();

        InitializeGirlDressArray();
        InitializeGirlShoesArray();

        InitializeMainCatArray();
    }

    
    /// <summary>
    /// Walks boyShirtDictionary in key enumeration order, counting the position in index, and turns
    /// off child 0 of the grid entry at that position when the item is unlocked. Locked items are
    /// left untouched, so this never turns an overlay back on. For example, keys enumerated as 0,
    /// 1, 2 with only 1 locked hide the child on entries 0 and 2.
    /// </summary>
    public void InitializeBoyShirtArray()
    {
        int index = 0;
        foreach(string item in Singleton<GameManager>.Instance.boyShirtDictionary.Keys)
        {
            if(!Singleton<GameManager>.Instance.boyShirtDictionary[item].isLocked)
            {
                BoyShirtsInGrid[index].transform.GetChild(0).gameObject.SetActive(false);
            }
            index++;
        }
    }

    /// <summary>
    /// Same position-matching pass as InitializeBoyShirtArray, over boyPantsDictionary and
    /// BoyPantsInGrid.
    /// </summary>
    public void InitializeBoyPantsArray()
    {
        int index = 0;
        foreach (string item in Singleton<GameManager>.Instance.boyPantsDictionary.Keys)
        {
            if (!Singleton<GameManager>.Instance.boyPantsDictionary[item].isLocked)
            {
                BoyPantsInGrid[index].transform.GetChild(0).gameObject.SetActive(false);
            }
            index++;
        }
    }

    /// <summary>
    /// Same position-matching pass over boyShoesDictionary and BoyShoesInGrid.
    /// </summary>
    public void InitializeBoyShoesArray()
    {
        int index = 0;
        foreach (string item in Singleton<GameManager>.Instance.boyShoesDictionary.Keys)
        {
            if (!Singleton<GameManager>.Instance.boyShoesDictionary[item].isLocked)
            {
                BoyShoesInGrid[index].transform.GetChild(0).gameObject.SetActive(false);
            }
            index++;
        }
    }

    /// <summary>
    /// Same position-matching pass over girlDressDictionary and girlDressInGrid.
    /// </summary>
    public void InitializeGirlDressArray()
    {
        int index = 0;
        foreach (string item in Singleton<GameManager>.Instance.girlDressDictionary.Keys)
        {
            if (!Singleton<GameManager>.Instance.girlDressDictionary[item].isLocked)
            {
                girlDressInGrid[index].transform.GetChild(0).gameObject.SetActive(false);
            }
            index++;
        }
    }

    /// <summary>
    /// Same position-matching pass over girlShoesDictionary and girlShoesInGrid.
    /// </summary>
    public void InitializeGirlShoesArray()
    {
        int index = 0;
        foreach (string item in Singleton<GameManager>.Instance.girlShoesDictionary.Keys)
        {
            if (!Singleton<GameManager>.Instance.girlShoesDictionary[item].isLocked)
            {
                girlShoesInGrid[index].transform.GetChild(0).gameObject.SetActive(false);
            }
            index++;
        }
    }

    /// <summary>
    /// Unlike the clothing passes, unlocked main categories are also activated, and it is child 1
    /// that is hidden. Locked entries keep whatever active state the scene gave them.
    /// </summary>
    public void InitializeMainCatArray()
    {
        int index = 0;
        foreach (string item in Singleton<GameManager>.Instance.mainCategoryDictionary.Keys)
        {
            if (!Singleton<GameManager>.Instance.mainCategoryDictionary[item].isLocked)
            {
                mainCatInGrid[index].SetActive(true);
                mainCatInGrid[index].transform.GetChild(1).gameObject.SetActive(false);
            }
            index++;
        }
    }


    /**************************************************/
    // INCOMING CALLBACKS
    public void OnClickBoyTableItem(GameObject itemName)
    {
        // Looked up before the sound and the lock check; a button name that is not a key throws
        // KeyNotFoundException.
        itemToUnlock = Singleton<GameManager>.Instance.mainCategoryDictionary[itemName.name];

        Singleton<SoundManager>.Instance.PlayButton1Sound();
        if (!Singleton<GameManager>.Instance.mainCategoryDictionary[itemName.name].isLocked)
        {
            // The button name must also parse as an int, because it indexes subBoyGrids. For
            // example, button "3" hides all the other grids and shows subBoyGrids[3].
            int index = int.Parse(itemName.name);

            for (int i = 0; i < subBoyGrids.Length; i++)
            {
                subBoyGrids[i].SetActive(false);
            }

            subBoyGrids[index].SetActive(true);
            // Restarts every child's TweenScale from its beginning so the items animate in on each
            // visit; every child needs a TweenScale component.
            for (int i = 0; i < subBoyGrids[index].transform.childCount; i++)
            {
                subBoyGrids[index].transform.GetChild(i).GetComponent<TweenScale>().ResetToBeginning();
                subBoyGrids[index].transform.GetChild(i).GetComponent<TweenScale>().PlayForward();
            }
        }
        else
        {

            // For a locked category, InAppPurchases gets the item, its itemName and the button's
            // texture, and then the watch-video popup is pushed.
            Singleton<InAppPurchases>.Instance.itemToUnlock = itemToUnlock;
            Singleton<InAppPurchases>.Instance.itemToUnlockText = itemToUnlock.itemName;
            Singleton<InAppPurchases>.Instance.itemToUnlockTexture = itemName.gameObject.GetComponent<UITexture>().mainTexture;

            GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopup);
        }
    }

    public void BoyShirtItemClicked(GameObject ItemName)
    {
        // "bin" clears the shirt slot and the stored name. It is tested before any dictionary
        // lookup, so "bin" need not be a key.
        if (ItemName.name == "bin")
        {
            Singleton<SoundManager>.Instance.PlayTrashSound();

            Singleton<GameManager>.Instance.boyShirtName = null;

            boyBodyItems[0].mainTexture = null;
        }
        else
        {
            itemToUnlock = Singleton<GameManager>.Instance.boyShirtDictionary[ItemName.name];

            if (!Singleton<GameManager>.Instance.boyShirtDictionary[ItemName.name].isLocked)
            {
                Singleton<SoundManager>.Instance.PlayButton1Sound();

                Singleton<GameManager>.Instance.boyShirtName = ItemName.name;

                // The path is the folder plus the button name, so Resources must hold a texture
                // named like each shirt button.
                boyBodyItems[0].mainTexture = Resources.Load<Texture>("BodyItems/boy/shirts/" + ItemName.name);
                // Shirt "5" gets 171 x 208, and every other shirt gets 178 x 216.
                if(ItemName.name == "5")
                {
                    boyBodyItems[0].width = lastBoyShirtWidth;
                    boyBodyItems[0].height = lastBoyShirtHeight;
                }
                else
                {
                    boyBodyItems[0].width = allBoyShirtWidth;
                    boyBodyItems[0].height = allBoyShirtHeight;
                }

                EmitShineParticles.Instance.EmitTheParticles();
            }
            else
            {
                // Same unlock handoff as in OnClickBoyTableItem, but with a fixed label instead of
                // the item's itemName.
                Singleton<InAppPurchases>.Instance.itemToUnlock = itemToUnlock;
                Singleton<InAppPurchases>.Instance.itemToUnlockText = "Boy Shirt";
                Singleton<InAppPurchases>.Instance.itemToUnlockTexture = ItemName.gameObject.GetComponent<UITexture>().mainTexture;

                GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopup);
            }
        }
    }

    public void BoyPantsItemClicked(GameObject ItemName)
    {
        if (ItemName.name == "bin")
        {
            Singleton<SoundManager>.Instance.PlayTrashSound();

            Singleton<GameManager>.Instance.boyPantName = null;

            boyBodyItems[1].mainTexture = null;
        }
        else
        {
            itemToUnlock = Singleton<GameManager>.Instance.boyPantsDictionary[ItemName.name];
            if (!Singleton<GameManager>.Instance.boyPantsDictionary[ItemName.name].isLocked)
            {
                Singleton<SoundManager>.Instance.PlayButton1Sound();

                Singleton<GameManager>.Instance.boyPantName = ItemName.name;

                boyBodyItems[1].mainTexture = Resources.Load<Texture>("BodyItems/boy/pants/" + ItemName.name);
                // MakePixelPerfect sizes the widget to the pants texture. The per-name x offset
                // then shifts it horizontally at a fixed y of -111, and a name outside "0" to "5"
                // keeps the previous position.
                boyBodyItems[1].MakePixelPerfect();

                if(ItemName.name == "0")
                {
                    boyBodyItems[1].transform.localPosition = new Vector3(1, -111, 0);
                }
                else if (ItemName.name == "1")
                {
                    boyBodyItems[1].transform.localPosition = new Vector3(3.2f, -111, 0);
                }
                else if (ItemName.name == "2")
                {
                    boyBodyItems[1].transform.localPosition = new Vector3(1.2f, -111, 0);
                }
                else if (ItemName.name == "3")
                {
                    boyBodyItems[1].transform.localPosition = new Vector3(1.2f, -111, 0);
                }
                else if (ItemName.name == "4")
                {
                    boyBodyItems[1].transform.localPosition = new Vector3(1, -111, 0);
                }
                else if (ItemName.name == "5")
                {
                    boyBodyItems[1].transform.localPosition = new Vector3(2, -111, 0);
                }

                EmitShineParticles.Instance.EmitTheParticles();
            }
            else
            {
                Singleton<InAppPurchases>.Instance.itemToUnlock = itemToUnlock;
                Singleton<InAppPurchases>.Instance.itemToUnlockText = "Boy Pant";
                Singleton<InAppPurchases>.Instance.itemToUnlockTexture = ItemName.gameObject.GetComponent<UITexture>().mainTexture;

                GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopup);
            }
        }
    }

    public void BoyShoesItemClicked(GameObject ItemName)
    {
        if (ItemName.name == "bin")
        {
            Singleton<SoundManager>.Instance.PlayTrashSound();

            Singleton<GameManager>.Instance.boyShoesName = null;

            boyBodyItems[2].mainTexture = null;
        }
        else
        {
            itemToUnlock = Singleton<GameManager>.Instance.boyShoesDictionary[ItemName.name];
            if (!Singleton<GameManager>.Instance.boyShoesDictionary[ItemName.name].isLocked)
            {
                Singleton<SoundManager>.Instance.PlayButton1Sound();

                Singleton<GameManager>.Instance.boyShoesName = ItemName.name;

                boyBodyItems[2].mainTexture = Resources.Load<Texture>("BodyItems/boy/shoes/" + ItemName.name);
                // Shoes are only pixel-perfect sized; their position is never changed here.
                boyBodyItems[2].MakePixelPerfect();

                EmitShineParticles.Instance.EmitTheParticles();
            }
            else
            {
                Singleton<InAppPurchases>.Instance.itemToUnlock = itemToUnlock;
                Singleton<InAppPurchases>.Instance.itemToUnlockText = "Boy Shoes";
                Singleton<InAppPurchases>.Instance.itemToUnlockTexture = ItemName.gameObject.GetComponent<UITexture>().mainTexture;

                GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopup);
            }
        }
    }

    /// <summary>
    /// Same pattern as the boy handlers, working on GirlbodyItems[0], girlDressDictionary and the
    /// girl dresses folder, with pixel-perfect sizing and no position change.
    /// </summary>
    public void GirlDressItemClicked(GameObject ItemName)
    {
        if (ItemName.name == "bin")
        {
            Singleton<SoundManager>.Instance.PlayTrashSound();

            Singleton<GameManager>.Instance.girlDressName = null;

            GirlbodyItems[0].mainTexture = null;
        }
        else
        {
            itemToUnlock = Singleton<GameManager>.Instance.girlDressDictionary[ItemName.name];
            if (!Singleton<GameManager>.Instance.girlDressDictionary[ItemName.name].isLocked)
            {
                Singleton<SoundManager>.Instance.PlayButton1Sound();

                Singleton<GameManager>.Instance.girlDressName = ItemName.name;

                GirlbodyItems[0].mainTexture = Resources.Load<Texture>("BodyItems/girl/dresses/" + ItemName.name);
                GirlbodyItems[0].MakePixelPerfect();

                EmitShineParticles.Instance.EmitTheParticles();
            }
            else
            {
                Singleton<InAppPurchases>.Instance.itemToUnlock = itemToUnlock;
                Singleton<InAppPurchases>.Instance.itemToUnlockText = "Girl Dress";
                Singleton<InAppPurchases>.Instance.itemToUnlockTexture = ItemName.gameObject.GetComponent<UITexture>().mainTexture;

                GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopup);
            }
        }
    }

    /// <summary>
    /// Same pattern again for GirlbodyItems[1] and girlShoesDictionary.
    /// </summary>
    public void GirlShoesItemClicked(GameObject ItemName)
    {
        if (ItemName.name == "bin")
        {
            Singleton<SoundManager>.Instance.PlayTrashSound();

            Singleton<GameManager>.Instance.girlShoesName = null;

            GirlbodyItems[1].mainTexture = null;
        }
        else
        {
            itemToUnlock = Singleton<GameManager>.Instance.girlShoesDictionary[ItemName.name];
            if (!Singleton<GameManager>.Instance.girlShoesDictionary[ItemName.name].isLocked)
            {
                Singleton<SoundManager>.Instance.PlayButton1Sound();

                Singleton<GameManager>.Instance.girlShoesName = ItemName.name;

                GirlbodyItems[1].mainTexture = Resources.Load<Texture>("BodyItems/girl/shoes/" + ItemName.name);
                GirlbodyItems[1].MakePixelPerfect();

                EmitShineParticles.Instance.EmitTheParticles();
            }
            else
            {
                Singleton<InAppPurchases>.Instance.itemToUnlock = itemToUnlock;
                Singleton<InAppPurchases>.Instance.itemToUnlockText = "Girl Shoes";
                Singleton<InAppPurchases>.Instance.itemToUnlockTexture = ItemName.gameObject.GetComponent<UITexture>().mainTexture;

                GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopup);
            }
        }
    }

    /// <summary>
    /// Moves on to the final scene without checking what is worn; the chosen names stay in
    /// GameManager.
    /// </summary>
    public void NextButtonClick()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();

        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.FinalScene);
    }


    /**************************************************/
    // INTERNAL METHODS
    private void UpdateUIChanges()
    {
        // Re-runs all six overlay passes so items unlocked since Start lose their overlays.
        // Nothing is re-locked, because the passes only hide.
        InitializeBoyShirtArray();
        InitializeBoyPantsArray();
        InitializeBoyShoesArray();

        InitializeGirlDressArray();
        InitializeGirlShoesArray();

        InitializeMainCatArray();
    }

}
