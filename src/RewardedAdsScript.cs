/*
 * Turns its Button into a rewarded video button using Unity Monetization. Start hooks up ShowAd
 * and initializes the SDK if needed, and Update enables the button only while the placement is
 * ready. HandleShowResult rewards a finished view according to controller. "inGame" calls
 * continueWithAdsMethod on the GameControllerScript tagged centeralObject, and "inMenu" adds two
 * slow-motion boosts and plays a label animation.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Monetization;

/// <summary>
/// Unity adds a Button automatically when this script is attached in the editor.
/// </summary>
[UnityEngine.RequireComponent(typeof(Button))]
public class RewardedAdsScript : MonoBehaviour
{

    Button adButton;

    string placementId = "rewardedVideo";

    public string controller = "";

    bool testMode = false;

    string gameID = "YOUR_UNITY_ADS_GAME_ID";

    // Start is called before the first frame update
    void Start()
    {
        testMode = false;
        adButton = GetComponent<Button>();

        if (adButton){
            adButton.onClick.AddListener(ShowAd);
        }

        // Initialization only runs when the platform supports it and no earlier instance has done
        // it.
        if (Monetization.isSupported && !Monetization.isInitialized){
            Monetization.Initialize(gameID, testMode);
            Debug.Log("MONETIZION OLUSTURUDLDU");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (adButton){
            // Polled every frame, so the button greys out whenever no ad is loaded.
            adButton.interactable = Monetization.IsReady(placementId);
        }
    }

    void ShowAd(){
        var showAdCallbacks = new ShowAdCallbacks();
        showAdCallbacks.finishCallback = HandleShowResult;
        // Only ShowAdPlacementContent can be shown; any other content type does nothing.
        if (Monetization.GetPlacementContent(placementId) is ShowAdPlacementContent ad){
            ad.Show(showAdCallbacks);
        }
    }

    void HandleShowResult(ShowResult result){
        // Skipped and failed views are only logged and grant nothing.
        if (result == ShowResult.Finished)
        {
            if (controller == "inGame"){
                 GameObject.FindGameObjectWithTag("centeralObject").GetComponent<GameControllerScript>().continueWithAdsMethod();
                 Debug.LogWarning("AWARD THE USER !!InGAME !!");
            }
            else if (controller == "inMenu"){
                PlayerPrefs.SetInt("SlowMotionBoostCount",PlayerPrefs.GetInt("SlowMotionBoostCount")+2);
                Debug.Log("CAGRILAN YER : "+transform.name);
                // The reward text goes to the first TextMeshProUGUI under this button.
                TextMeshProUGUI mtext = transform.GetComponentsInChildren<TextMeshProUGUI>()[0];
                mtext.text = "+ 2 Boosts !";
                mtext.GetComponent<Animator>().Play("RewardButtonsAnimation",-1,0);
            }
           

        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("The player skipped the video - DO NOT REWARD!");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }

}
