/*
 * Initializes Unity Monetization at start when the platform supports it and it is not yet
 * initialized. ShowVideoAd then polls every quarter second until the video placement is ready and
 * shows it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Monetization;

public class VideoAdsController : MonoBehaviour
{
    string videoAdPlacement = "video";
    public const string gameID = "YOUR_GAME_ID";
    bool testMode = false;
    void Start()
    {
        testMode = false;
        if (Monetization.isSupported)
        {
            if (!Monetization.isInitialized)
            {
                Monetization.Initialize(gameID, testMode);
                Debug.Log("MONETIZION OLUSTURUDLDU");
            }
        }

    }
    public void ShowVideoAd()
    {
        StartCoroutine(ShowAdWhenReady());
    }

    IEnumerator ShowAdWhenReady()
    {
        while (!Monetization.IsReady(videoAdPlacement))
        {
            yield return new WaitForSeconds(0.25f);
        }

        // The cast yields null when the content is not a ShowAdPlacementContent, and then nothing
        // is shown.
        var ad = Monetization.GetPlacementContent(videoAdPlacement) as ShowAdPlacementContent;
        if (ad != null)
        {
            ad.Show();
        }
    }

}
