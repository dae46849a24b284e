/*
 * Runs a mission chest that pays out every five levels. setMissionList compares the last claimed
 * mission plus five with the total level count and the highest reached level. It then either shows
 * the next goal, arms the chest, or reports that every chest is collected. getTheMissionChest,
 * wired to missionButton, records the claim, adds diamonds and starts missionChestAnimations,
 * which calls setMissionList again at its end to show the next goal. The state is shared through
 * the LastCompletedMission, ReachedMaxLevel and TotalDiamond prefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class MissionChestScript : MonoBehaviour
{

    private int totalLevelCount;
    /// <summary>
    /// Set by missionChestReadyToOpen and read by getTheMissionChest; the button only becomes
    /// interactable once this is set.
    /// </summary>
    private int currentReadyToOpenMissionLevel;

    private string getMissionString = "GET THE\n MISSION CHEST";
    private string completeString = "COMPLETE\n LEVEL ";
    private string collectedString = "COLLECTED\n ALL CHESTS ! ";
    private string diamond = " Diamonds !";

    AudioSource mAudioSource;

    public GameObject DiamondsHolder;

    public TextMeshProUGUI missionChestTMP;

    public TextMeshProUGUI rewardDiamondTMP;

    public Button missionButton;

    const int missionIncrementLevelAmount = 5;

    void Start(){

        if (Application.systemLanguage == SystemLanguage.Turkish){
            getMissionString = "HAZINE \nKUTUSUNU AL !";
            completeString = "TAMAMLA\n SEVIYE ";
            collectedString = "BUTUN HAZINE\nKUTULARI\nTOPLANDI ! ";
            diamond = " Elmas !";
        }


        mAudioSource = GetComponent<AudioSource>();
        // One scene in the build is not counted as a level; for example 21 scenes give 20 levels.
        totalLevelCount = SceneManager.sceneCountInBuildSettings-1;
        StartCoroutine(setMissionList());
    }

    void missionChestReadyToOpen(int missionLevel){
        missionChestTMP.text = getMissionString;
        DiamondsHolder.gameObject.SetActive(true);
        transform.GetComponent<Animator>().Play("Half_Open",-1,0);
        currentReadyToOpenMissionLevel = missionLevel;
        missionButton.interactable = true;
    }

    IEnumerator setMissionList(){
        
        // Example: with LastCompletedMission 10 and totalLevelCount 20, 15 < 20, so the label
        // reads "COMPLETE LEVEL 15". At 15, 20 is not < 20, so the collected message shows.
        if (PlayerPrefs.GetInt("LastCompletedMission")+missionIncrementLevelAmount < totalLevelCount){
            missionChestTMP.text = completeString + (PlayerPrefs.GetInt("LastCompletedMission") + missionIncrementLevelAmount).ToString();
            yield return new WaitForSeconds(.1f);
            int lastCompletedMission = PlayerPrefs.GetInt("LastCompletedMission");
            // ReachedMaxLevel minus 1 counts as the highest completed level. For example,
            // ReachedMaxLevel 16 with a last mission of 10 gives 15 >= 15, so the chest is armed
            // for level 15.
            if (PlayerPrefs.GetInt("ReachedMaxLevel")-1 >= lastCompletedMission+ missionIncrementLevelAmount){
                missionChestReadyToOpen(lastCompletedMission+missionIncrementLevelAmount);
            }
        }else{
            missionChestTMP.text = collectedString;
        }
    }

    public void getTheMissionChest(){
        PlayerPrefs.SetInt("LastCompletedMission",currentReadyToOpenMissionLevel);
        // The reward is the mission level times 3; for example mission 15 gives 45 diamonds.
        int addedDiamond = PlayerPrefs.GetInt("LastCompletedMission") * 3;
        StartCoroutine(missionChestAnimations());

        rewardDiamondTMP.text = "+ " + (addedDiamond).ToString() + diamond;
        rewardDiamondTMP.GetComponent<Animator>().Play("RewardButtonsAnimation",-1,0);
        // Disabling the button right away keeps further taps from running the claim again until
        // setMissionList arms it.
        missionButton.interactable = false;
        PlayerPrefs.SetInt("TotalDiamond",PlayerPrefs.GetInt("TotalDiamond") + addedDiamond);
        // Needs an object tagged totalDiamondCountTextTag that has a TextMeshProUGUI, so the
        // visible total matches the new pref.
        GameObject.FindGameObjectWithTag("totalDiamondCountTextTag").GetComponent<TextMeshProUGUI>().text = PlayerPrefs.GetInt("TotalDiamond").ToString();
        mAudioSource.Play();
    }

    IEnumerator missionChestAnimations(){
        transform.GetComponent<Animator>().Play("OpenChest",-1,0);
        // The waits add up to 6.75 seconds before the next mission check runs.
        yield return new WaitForSeconds(2.5f);
        transform.GetComponent<Animator>().Play("Close",-1,0);
        yield return new WaitForSeconds(1.25f);
        DiamondsHolder.gameObject.SetActive(false);
        yield return new WaitForSeconds(3);
        StartCoroutine(setMissionList());
    }

}
