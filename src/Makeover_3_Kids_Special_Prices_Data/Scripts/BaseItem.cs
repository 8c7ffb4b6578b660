/*
 * An unlockable item whose lock lives in PlayerPrefs under its own key. Until that key is written,
 * the lockedAtStart default applies, and each change is saved at once.
 */
using UnityEngine;

public class BaseItem
{
    public string itemName;

    private string prefsKey;
    private bool lockedAtStart;

    public BaseItem(string prefsKey, string itemName, bool lockedAtStart)
    {
        this.prefsKey = prefsKey;
        this.itemName = itemName;
        this.lockedAtStart = lockedAtStart;
    }

    // The lock is kept in PlayerPrefs, so that an unlock lasts.
    public bool isLocked
    {
        get
        {
            return PlayerPrefs.GetInt(prefsKey, lockedAtStart ? 1 : 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(prefsKey, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
