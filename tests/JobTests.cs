// One test for each of the game's jobs, then the rules they rest on: each through the scene of example/,
// from empty PlayerPrefs. The engine stand-in's state is static, so the tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    private readonly StringWriter log = new StringWriter();

    /// <summary>
    /// xUnit builds a new JobTests for each test, so this runs before every one. PlayerPrefs are
    /// cleared before Scene.Load because a load reads saved unlocks back. The ad and billing flags
    /// return to a ready video and no payment.
    /// </summary>
    public JobTests()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        AdNetwork.videoReady = true;
        BillingService.paid = false;
        Scene.Load();
    }

    /// <summary>
    /// Paths are relative to the navigation controller, as in "SelectionScreen/Grid/2/lock".
    /// Transform.Find returns null for a missing path, so a wrong path ends in a
    /// NullReferenceException, not a failed assertion.
    /// </summary>
    private static GameObject Find(string path)
    {
        return GameNavigationController.Instance.transform.Find(path).gameObject;
    }

    private static string TextureOf(string path)
    {
        // Gives null when no texture is set, so an empty slot can be checked without a
        // NullReferenceException.
        Texture texture = Find(path).GetComponent<UITexture>().mainTexture;
        return texture == null ? null : texture.name;
    }

    private static GameManager Game { get { return Singleton<GameManager>.Instance; } }

    // The log since it was last taken.
    private string Take()
    {
        string text = log.ToString();
        // Clearing after reading means each check sees only output since the last Take. The
        // fade-out test relies on this to show that the tween logs at 5.0 s and not at 4.9 s.
        log.GetStringBuilder().Clear();
        return text;
    }

    [Fact]
    public void StartOpensTheSelectionScreen()
    {
        Scene.Run("wait 3");
        string start = Take();
        Assert.Equal("SelectionScreen", Scene.OpenPanels());
        Assert.Contains("ad: banner", start);
        Assert.Contains("analytics screen view: Selection Screen", start);
        Assert.Contains("music: menu background", start);
        Assert.DoesNotContain("ad: interstitial", start);
        Assert.False(Find("SelectionScreen/Grid/1/lock").activeSelf);
        Assert.True(Find("SelectionScreen/Grid/2/lock").activeSelf);

        // A second Load on the same PlayerPrefs shows an interstitial that the first start did
        // not, so the start's choice of ad depends on saved state.
        Scene.Load();
        Scene.Run("wait 3");
        Assert.Contains("ad: interstitial", Take());
    }

    [Fact]
    public void ChoosingACharacter()
    {
        // Character 1 is unlocked, so choosing it plays particles and sets characterNumber at
        // once, while SpaScene only arrives 1.5 s later.
        Scene.Run("SelectionScreen OnCharacterSelection Grid/1");
        Assert.Contains("particles: SelectionParticles", Take());
        Assert.Equal(1, Game.characterNumber);
        Scene.Run("wait 1.5");
        Assert.Equal("SelectionScreen, SpaScene", Scene.OpenPanels());

        // Character 2 is locked, so no scene opens. Instead WatchVideoPopup opens, filled from
        // InAppPurchases with the category label and the character's texture.
        Scene.Run("SelectionScreen OnCharacterSelection Grid/2");
        Assert.Equal("SelectionScreen, SpaScene, WatchVideoPopup", Scene.OpenPanels());
        Assert.Equal("Characters", Find("WatchVideoPopup/Text").GetComponent<UILabel>().text);
        Assert.Equal("character 2", TextureOf("WatchVideoPopup/Item"));
    }

    [Fact]
    public void WatchingAVideoUnlocksTheItem()
    {
        // The popup pops before the ad, and the rewarded result puts StoreCongratzPopup in its
        // place. The lock icon on the grid updates in the same step.
        Scene.Run("SelectionScreen OnCharacterSelection Grid/2");
        Scene.Run("WatchVideoPopup OnWatchVideoClicked");
        Assert.Equal("SelectionScreen, StoreCongratzPopup", Scene.OpenPanels());
        Assert.False(Game.charactersDictionary["2"].isLocked);
        Assert.False(Find("SelectionScreen/Grid/2/lock").activeSelf);
    }

    [Fact]
    public void TheMakeoverScreenOpens()
    {
        // Both are set before the push. Opening MakeOverScreen keeps the character, which picks
        // the girl head, the boy texture and a head x of 15.2, but it clears the chosen dress.
        Game.characterNumber = 2;
        Game.girlDressName = "3";
        Scene.Run("push MakeOverScreen");
        Assert.Contains("music: end game", Take());
        Assert.Equal("girl head 2", TextureOf("MakeOverScreen/GirlHead"));
        Assert.Equal("boy 2", TextureOf("MakeOverScreen/Boy"));
        Assert.Equal(15.2f, Find("MakeOverScreen/GirlHead").transform.localPosition.x);
        Assert.False(Find("MakeOverScreen/Categories/0/lock").activeSelf);
        Assert.True(Find("MakeOverScreen/Categories/4/lock").activeSelf);
        Assert.False(Find("MakeOverScreen/GirlShoes/5/lock").activeSelf);
        Assert.Null(Game.girlDressName);
    }

    [Fact]
    public void PickingAClothesCategory()
    {
        Scene.Run("push MakeOverScreen");
        // Category 1 shows the pants list and hides the shirts. Category 4 is locked, so it
        // records "Girl Shoes" as the item to unlock and opens the popup.
        Scene.Run("MakeOverScreen OnClickBoyTableItem Categories/1");
        Assert.True(Find("MakeOverScreen/BoyPants").activeSelf);
        Assert.False(Find("MakeOverScreen/BoyShirts").activeSelf);
        Assert.Contains("BoyPants/bin: TweenScale forward", Take());

        Scene.Run("MakeOverScreen OnClickBoyTableItem Categories/4");
        Assert.EndsWith("WatchVideoPopup", Scene.OpenPanels());
        Assert.Equal("Girl Shoes", Singleton<InAppPurchases>.Instance.itemToUnlockText);
    }

    [Fact]
    public void DressingUp()
    {
        Scene.Run("push MakeOverScreen");
        // Each item sets its own size and position as well as the texture and the saved name: 171
        // wide for shirt 5, 178 for shirt 0, and an x of 3.2 for pants 1.
        Scene.Run("MakeOverScreen BoyShirtItemClicked BoyShirts/5");
        UITexture shirt = Find("MakeOverScreen/BoyShirtWorn").GetComponent<UITexture>();
        Assert.Equal("boy/shirts 5", shirt.mainTexture.name);
        Assert.Equal(171, shirt.width);
        Assert.Equal("5", Game.boyShirtName);
        Assert.Contains("particles: ShineParticles", Take());
        Scene.Run("MakeOverScreen BoyShirtItemClicked BoyShirts/0");
        Assert.Equal(178, shirt.width);
        Scene.Run("MakeOverScreen BoyPantsItemClicked BoyPants/1");
        Assert.Equal(3.2f, Find("MakeOverScreen/BoyPantsWorn").transform.localPosition.x);

        Scene.Run("MakeOverScreen BoyShirtItemClicked BoyShirts/bin");
        Assert.Null(shirt.mainTexture);
        Assert.Null(Game.boyShirtName);
        Assert.Contains("sound: trash", Take());

        // Locking dress 3 by hand shows that a locked item is not worn. The name stays null and
        // the popup asks for the item instead.
        Game.girlDressDictionary["3"].isLocked = true;
        Scene.Run("MakeOverScreen GirlDressItemClicked GirlDresses/3");
        Assert.Null(Game.girlDressName);
        Assert.Equal("Girl Dress", Singleton<InAppPurchases>.Instance.itemToUnlockText);
        Assert.EndsWith("WatchVideoPopup", Scene.OpenPanels());
    }

    [Fact]
    public void FinishingTheMakeover()
    {
        Scene.Run("push MakeOverScreen");
        // FinalScene goes on top of MakeOverScreen rather than replacing it.
        Scene.Run("MakeOverScreen NextButtonClick");
        Assert.Equal("SelectionScreen, MakeOverScreen, FinalScene", Scene.OpenPanels());
    }

    [Fact]
    public void TheStore()
    {
        Scene.Run("push Store");
        Assert.Contains("analytics screen view: StoreScreen", Take());
        Assert.True(Find("Store/WatchCharacter").GetComponent<UIButton>().isEnabled);
        // The first category button unlocks character 2 through a rewarded video, and then
        // StoreCongratzPopup takes the Store's place.
        Scene.Run("Store OnCategoryOneClicked");
        Assert.Equal("SelectionScreen, StoreCongratzPopup", Scene.OpenPanels());
        Assert.False(Game.charactersDictionary["2"].isLocked);

        Scene.Run("push Store");
        // Once that unlock is done, the watch button is disabled and shows its greyed texture,
        // while Buy stays enabled.
        Assert.False(Find("Store/WatchCharacter").GetComponent<UIButton>().isEnabled);
        Assert.Equal("watch button greyed", TextureOf("Store/WatchCharacter"));
        Assert.True(Find("Store/Buy").GetComponent<UIButton>().isEnabled);
        Scene.Run("Store OnRestoreButtonClicked");
        // Without payment, the restore and the purchase leave category 4 locked and
        // EverythingUnlocked false, yet the Store is no longer open afterwards.
        Scene.Run("Store OnUnlockEverythingClicked");
        Assert.Contains("not paid", Take());
        Assert.Equal("SelectionScreen, StoreCongratzPopup", Scene.OpenPanels());
        Assert.True(Game.mainCategoryDictionary["4"].isLocked);
        Assert.False(Singleton<InAppPurchases>.Instance.EverythingUnlocked);

        Scene.Run("push Store");
        Scene.Run("Store OnCloseButtonClicked");
        Assert.Equal("SelectionScreen, StoreCongratzPopup", Scene.OpenPanels());
    }

    [Fact]
    public void RatingTheGame()
    {
        Scene.Run("push RatePanel");
        // Clicking star 3 fills the stars up to 3 and leaves 4 empty. Three stars send the player
        // to the store page and close the panel.
        Scene.Run("RatePanel btnStarClicked Stars/3");
        Assert.Equal("full star", TextureOf("RatePanel/Stars/3"));
        Assert.Equal("empty star", TextureOf("RatePanel/Stars/4"));
        Scene.Run("RatePanel btnRate");
        string rated = Take();
        Assert.Contains("analytics event: Feedback / Rate / Store", rated);
        Assert.Contains("open URL: market://details?id=" + Constants.GAME_BUNDLE_ID, rated);
        Assert.Equal("SelectionScreen", Scene.OpenPanels());

        Scene.Run("push RatePanel");
        // Not Now logs its own event and closes the panel.
        Scene.Run("RatePanel btnNotNow");
        Assert.Contains("analytics event: Feedback / Not Now", Take());
        Assert.Equal("SelectionScreen", Scene.OpenPanels());
    }

    [Fact]
    public void ThePrivacyPolicy()
    {
        Scene.Run("push PrivacyPolicy");
        Scene.Run("PrivacyPolicy OnOkButtonClicked");
        Assert.Contains("sound: button click", Take());
        Assert.Equal("SelectionScreen", Scene.OpenPanels());
    }

    [Fact]
    public void StoreCongratulationsFadeOut()
    {
        // The fade starts at exactly 5 s. No tween is logged at 4.9 s, one is logged after the
        // next 0.1 s, and the popup is gone one second later.
        Scene.Run("push StoreCongratzPopup");
        Scene.Run("wait 4.9");
        Assert.DoesNotContain("TweenAlpha forward", Take());
        Scene.Run("wait 0.1");
        Assert.Contains("StoreCongratzPopup: TweenAlpha forward", Take());
        Scene.Run("wait 1");
        Assert.Equal("SelectionScreen", Scene.OpenPanels());
    }

    [Fact]
    public void TryLater()
    {
        // Pushing the popup clears onUnlockCharacterClicked. Both of its buttons close it, and the
        // unlock button first starts a purchase.
        Game.onUnlockCharacterClicked = true;
        Scene.Run("push TryLaterVideoPopup");
        Assert.False(Game.onUnlockCharacterClicked);
        Scene.Run("TryLaterVideoPopup OnUnlockEverythingClicked");
        Assert.Contains("purchase", Take());
        Assert.Equal("SelectionScreen", Scene.OpenPanels());

        Scene.Run("push TryLaterVideoPopup");
        Scene.Run("TryLaterVideoPopup OnOKButtonClicked");
        Assert.Equal("SelectionScreen", Scene.OpenPanels());
    }

    [Fact]
    public void TheSurprizeBox()
    {
        // The box stays hidden through 24.9 s and shows at 25 s. Its first offer is character 2,
        // and watching the video unlocks it, sets SBOX_ITEMS to 1 and hides the box.
        GameObject box = Singleton<SurprizeBox>.Instance.gameObject;
        Scene.Run("wait 24.9");
        Assert.False(box.activeSelf);
        Scene.Run("wait 0.1");
        Assert.True(box.activeSelf);
        Scene.Run("SurprizeBox OnSurprizeBoxClicked");
        Assert.Equal("Characters", Find("WatchVideoPopup/Text").GetComponent<UILabel>().text);
        Scene.Run("WatchVideoPopup OnWatchVideoClicked");
        Assert.False(Game.charactersDictionary["2"].isLocked);
        Assert.Equal(1, PlayerPrefs.GetInt("SBOX_ITEMS"));
        Assert.False(box.activeSelf);
    }

    [Fact]
    public void UnlockingEverythingWhenPaid()
    {
        BillingService.paid = true;
        Scene.Run("push Store");
        Scene.Run("Store OnUnlockEverythingClicked");
        Assert.Equal("SelectionScreen, StoreCongratzPopup", Scene.OpenPanels());
        Assert.True(Singleton<InAppPurchases>.Instance.EverythingUnlocked);
        Assert.False(Game.mainCategoryDictionary["4"].isLocked);
        Assert.False(Find("SelectionScreen/Grid/2/lock").activeSelf);

        Scene.Run("push Store");
        Assert.False(Find("Store/Buy").GetComponent<UIButton>().isEnabled);
        Assert.Equal("buy button greyed", TextureOf("Store/Buy"));
    }

    // Rules the jobs rest on.
    [Fact]
    public void ANewStartKeepsUnlocksAndTheSurprizeBoxOffersTheNextLockedItem()
    {
        // PlayerPrefs survive Scene.Load here, so character 2 stays unlocked. The box then offers
        // Girl Shoes, the next locked item, and SBOX_ITEMS already reads 1.
        Scene.Run("push Store");
        Scene.Run("Store OnCategoryOneClicked");
        Scene.Load();
        Assert.False(Find("SelectionScreen/Grid/2/lock").activeSelf);
        Scene.Run("wait 10");
        Scene.Run("SurprizeBox OnSurprizeBoxClicked");
        Assert.Equal("Girl Shoes", Find("WatchVideoPopup/Text").GetComponent<UILabel>().text);
        Assert.Equal(1, PlayerPrefs.GetInt("SBOX_ITEMS"));
    }

    [Fact]
    public void ASurprizeBoxPopupClosedUnwatchedIsForgotten()
    {
        // After the box popup closes unwatched, a later store unlock of the same character leaves
        // SBOX_ITEMS at 0. The box stays shown until it hides 21 s later.
        Scene.Run("wait 25");
        Scene.Run("SurprizeBox OnSurprizeBoxClicked");
        Scene.Run("WatchVideoPopup OnCloseButtonClicked");
        Scene.Run("push Store");
        Scene.Run("Store OnCategoryOneClicked");
        Assert.False(Game.charactersDictionary["2"].isLocked);
        Assert.True(Singleton<SurprizeBox>.Instance.gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("SBOX_ITEMS"));
        Scene.Run("wait 21");
        Assert.False(Singleton<SurprizeBox>.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void TwoStarsOrFewerAskForAnEmail()
    {
        Scene.Run("push RatePanel");
        // Two stars open an email with a prefilled subject instead of the store link.
        Scene.Run("RatePanel btnStarClicked Stars/2");
        Scene.Run("RatePanel btnRate");
        Assert.Contains("open URL: mailto:feedback@studio.example?subject=Deficiencies%20in%20Makeover%203%20Kids&body=", Take());
    }

    [Fact]
    public void NoVideoReadyOpensTryLater()
    {
        // With no video ready, TryLaterVideoPopup takes the Store's place and character 2 stays
        // locked.
        AdNetwork.videoReady = false;
        Scene.Run("push Store");
        Scene.Run("Store OnCategoryOneClicked");
        Assert.Equal("SelectionScreen, TryLaterVideoPopup", Scene.OpenPanels());
        Assert.True(Game.charactersDictionary["2"].isLocked);
    }
}
