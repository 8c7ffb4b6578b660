/*
 * Holds the player's choices (a character number, worn item names and a flag) and seven
 * dictionaries of unlockable items, keyed "0", "1" and so on in order. Each item's PlayerPrefs key
 * is the dictionary's prefix plus that index, for example "BOY_SHIRT_3". Unlocks therefore survive
 * restarts, and InAppPurchases unlocks every item of all seven dictionaries at once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GameManager : MonoBehaviour
{
    public int characterNumber;

    public string boyShirtName;
    public string boyPantName;
    public string boyShoesName;

    public string girlDressName;
    public string girlShoesName;

    public bool onUnlockCharacterClicked;

    // Locked at start: character "2" and main category "4", the two that StorePanel and SurprizeBox unlock.
    public Dictionary<string, BaseItem> charactersDictionary = CreateItems("CHARACTER_", "2", "Character 1", "Character 2", "Character 3");
    public Dictionary<string, BaseItem> mainCategoryDictionary = CreateItems("CATEGORY_", "4", "Boy Shirts", "Boy Pants", "Boy Shoes", "Girl Dresses", "Girl Shoes");

    /// <summary>
    /// Six items that share one display name; only their keys, "BOY_SHIRT_0" to "BOY_SHIRT_5", tell
    /// them apart.
    /// </summary>
    public Dictionary<string, BaseItem> boyShirtDictionary = CreateItems("BOY_SHIRT_", null, Enumerable.Repeat("Boy Shirt", 6).ToArray());
    public Dictionary<string, BaseItem> boyPantsDictionary = CreateItems("BOY_PANTS_", null, Enumerable.Repeat("Boy Pant", 6).ToArray());
    public Dictionary<string, BaseItem> boyShoesDictionary = CreateItems("BOY_SHOES_", null, Enumerable.Repeat("Boy Shoes", 6).ToArray());
    public Dictionary<string, BaseItem> girlDressDictionary = CreateItems("GIRL_DRESS_", null, Enumerable.Repeat("Girl Dress", 6).ToArray());
    public Dictionary<string, BaseItem> girlShoesDictionary = CreateItems("GIRL_SHOES_", null, Enumerable.Repeat("Girl Shoes", 6).ToArray());

    /**************************************************/
    // INTERNAL METHODS
    private static Dictionary<string, BaseItem> CreateItems(string prefsKey, string lockedItem, params string[] itemNames)
    {
        Dictionary<string, BaseItem> items = new Dictionary<string, BaseItem>();
        for (int i = 0; i < itemNames.Length; i++)
        {
            string key = i.ToString();
            // An item starts locked only when its index string equals lockedItem, for example "2"
            // for the third character; null matches no index.
            items.Add(key, new BaseItem(prefsKey + key, itemNames[i], key == lockedItem));
        }
        return items;
    }
}
