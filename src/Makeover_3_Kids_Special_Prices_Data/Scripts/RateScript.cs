/*
 * Rating popup with tappable stars. Tapping a star fills that many stars and remembers the count.
 * Rate opens a feedback email for two stars or fewer and the store page otherwise. Both Rate and
 * Not Now log the choice to GoogleAnalytics and pop the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class RateScript : BasePanel 
{
    private string rateUsURL = "market://details?id="+Constants.GAME_BUNDLE_ID;
    /// <summary>
    /// Starts at 1, so pressing Rate without tapping a star takes the email route.
    /// </summary>
    private int currentStars = 1;

    private List<GameObject> stars;
    public Texture emptyStar;
    public Texture fullStar;

    public GameObject starsRoot;

    // Use this for initialization
    void Start()
    {
        stars = new List<GameObject>();
        // Stars are collected in child order under starsRoot, which Enable relies on to fill them
        // from the first.
        foreach (Transform t in starsRoot.transform)
        {
            stars.Add(t.gameObject);
        }
        currentStars = 1;
    }

    private void DisableAll()
    {
        foreach (GameObject star in stars)
        {
            star.GetComponent<UITexture>().mainTexture = emptyStar;
        }
    }


    private void Enable(int count)
    {
        DisableAll();

        for (int i = 0; i < count; i++)
        {
            stars[i].GetComponent<UITexture>().mainTexture = fullStar;
        }
    }

    public void btnStarClicked(GameObject star)
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();

        // The star's name must parse as an int no larger than the star count; it serves as both
        // the fill count and the rating.
        int index = int.Parse(star.gameObject.name);
        Enable(index);
        currentStars = index;
    }

    public void btnNotNow()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        GoogleAnalytics.LogEvent("Feedback", "Not Now", "Button Clicked", 0);

        GameNavigationController.Instance.PopMenu();
    }

    public void btnRate()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        GameNavigationController.Instance.PopMenu();
        if (currentStars <= 2)
        {
            GoogleAnalytics.LogEvent("Feedback", "Rate", "Email", 0);
            // open email
            SendEmail();
        }
        else
        {
            GoogleAnalytics.LogEvent("Feedback", "Rate", "Store", 0);
            Application.OpenURL(rateUsURL);
        }
    }

    private void SendEmail()
    {
        string email = "feedback@studio.example";
        string subject = MyEscapeURL("Deficiencies in " + Constants.GAME_NAME);
        string body = MyEscapeURL("Hello! Following is what I think can improve the game " + Constants.GAME_NAME + "\n");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
