/*
 * Initializes the ad services when the object loads and shows a banner once one is available.
 * Awake starts Monetization only when the platform supports it and it is not yet initialized. It
 * then initializes Advertisement with the same ID and test flag, and starts a coroutine that
 * checks banner readiness every 0.25 seconds before showing it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.Advertisements;

public class AdsControllerScript : MonoBehaviour
{
    public static AdsControllerScript instance;
    bool testMode = false;
    public const string gameID = ("YOUR_GAME_ID");
    string bannerPlacement = "BannerAds";

    void Awake()
    {
        testMode = false;
        if (Monetization.isSupported && !Monetization.isInitialized)
        {
            Monetization.Initialize(gameID, testMode);
            Debug.Log("MONETIZION OLUSTURUDLDU");
        }
        Advertisement.Initialize(gameID, testMode);
        StartCoroutine(ShowBannerWhenReady());
    }

    IEnumerator ShowBannerWhenReady()
    {
        // The loop has no cap, so it keeps polling for as long as the placement is unready and the
        // object stays alive.
        while (!Advertisement.IsReady(bannerPlacement))
        {
            yield return new WaitForSeconds(0.25f);
        }
        Advertisement.Banner.Show(bannerPlacement);
    }

}
