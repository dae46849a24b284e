/*
 * Runs a settings panel that keeps audio switches and the selected game mode in PlayerPrefs and
 * shows each mode's level progress. Start applies the saved toggle states, then highlights the
 * saved mode, fills each mode button's slider and label, and stores the highest level across
 * modes. Each mode button's GameObject name is both its mode string and the suffix of its Level
 * key. setGameMode only saves the mode and raises isChangedMode, and Update reapplies the
 * highlight on the next frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class SettingsPanelScript : MonoBehaviour
{
    #region "INITIALIZATION Of OBJECTS "

    public Toggle musicToggle;
    public RawImage musicToggleMuteImage;

    public Toggle soundEffectsToggle;
    public RawImage soundEffectsToggleMuteImage;

    private bool isChangedMode;

    public List<GameObject> modeButtonsList = new List<GameObject>();

    private int containingLevelCount;

    private string currentSelectedGameMode;
    #endregion
    #region "START Method"
    // Start is called before the first frame update
    void Start()
    {

        // Every build scene but one counts as a level, so a build of four scenes gives 3.
        containingLevelCount = SceneManager.sceneCountInBuildSettings - 1;


        // The listeners are attached before the saved values are applied, so any change to isOn
        // below fires them and writes the same value back.
        musicToggle.onValueChanged.AddListener(OnMusicToggleValueChanged);
        soundEffectsToggle.onValueChanged.AddListener(OnSoundEffectsToggleValueChanged);

        Debug.Log("Sahne sayısı : " + containingLevelCount);

        #region "CHANGE ON AND OFF TOGGLE FOR SOUND EFFECTS"
        // A missing key reads as 0 and turns the toggle off; a value other than 0 or 1 leaves the
        // toggle as set in the scene.
        if (PlayerPrefs.GetInt("soundEffects") == 1)
        {
            soundEffectsToggle.isOn = true;
        }
        else if (PlayerPrefs.GetInt("soundEffects") == 0)
        {
            soundEffectsToggle.isOn = false;
        }

        #endregion

        #region "CHANGE ON AND OFF TOGGLE FOR MUSIC"

        if (PlayerPrefs.GetInt("musicSetting") == 1)
        {
            musicToggle.isOn = true;
        }
        else if (PlayerPrefs.GetInt("musicSetting") == 0)
        {
            musicToggle.isOn = false;
        }





        #endregion

        // Set directly because the listeners fire only when isOn actually changes.
        musicToggleMuteImage.gameObject.SetActive(!musicToggle.isOn);
        soundEffectsToggleMuteImage.gameObject.SetActive(!soundEffectsToggle.isOn);

        checkSelectedGameMode();
        setModesUI();
        setMaxReachedLevel();


    }
    #endregion

    // Update is called once per frame
    void Update()
    {
         if (isChangedMode)
          {
              checkSelectedGameMode();
              isChangedMode = false;
              Debug.Log("Mode CHANGED IN UPDATE SETTINGS OANEL");

          }
    }
    private void checkSelectedGameMode()
    {
        currentSelectedGameMode = PlayerPrefs.GetString("GameMode");


        for (int i = 0; i < modeButtonsList.Count; i++)
        {
            // If no button name matches the saved mode, no button is highlighted and Level stays
            // unchanged.
            if (currentSelectedGameMode.Equals(modeButtonsList[i].name)) //seçili mode butonanı seçili  hale getir.
            {
                string levelKey = "Level" + currentSelectedGameMode;

                // GetComponentInChildren also searches the button itself, so the first RawImage
                // found there acts as the selection marker.
                modeButtonsList[i].GetComponentInChildren<RawImage>().enabled = true;

                // Copies the selected mode's progress into the shared Level key; with GameMode
                // "Hard" it reads LevelHard.
                PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt(levelKey));

            }
            else
            {
                modeButtonsList[i].GetComponentInChildren<RawImage>().enabled = false;
            }
        }

    }

    
    private void setModesUI()
    {
        for (int i = 0; i < modeButtonsList.Count; i++)
        {
            string levelKey = "Level" + modeButtonsList[i].name;
            Debug.Log(i + "   " + levelKey);
            // An unsaved key reads 0, so a fresh mode with three levels shows 0 / 3.
            modeButtonsList[i].GetComponentInChildren<Slider>().maxValue = containingLevelCount;
            modeButtonsList[i].GetComponentInChildren<Slider>().value = PlayerPrefs.GetInt(levelKey);


            modeButtonsList[i].GetComponentInChildren<Slider>().GetComponentInChildren<TextMeshProUGUI>().text = PlayerPrefs.GetInt(levelKey) + " / " + containingLevelCount.ToString();
        }
    }
    private void OnMusicToggleValueChanged(bool newValue)
    {
        gameMusicSwitch(newValue);
        musicToggleMuteImage.gameObject.SetActive(!musicToggle.isOn);
    }
    private void OnSoundEffectsToggleValueChanged(bool newValue)
    {
        soundEffectsSwitch(newValue);
        soundEffectsToggleMuteImage.gameObject.SetActive(!soundEffectsToggle.isOn);
    }
    void gameMusicSwitch(bool isOnMusic)
    {
        if (isOnMusic == true)
        {
            PlayerPrefs.SetInt("musicSetting", 1);

        }
        else if (isOnMusic == false)
        {
            PlayerPrefs.SetInt("musicSetting", 0);
        }
        Debug.Log("Music : "+PlayerPrefs.GetInt("musicSetting"));
    }
    void soundEffectsSwitch(bool isOnEffects)
    {
        if (isOnEffects == true)
        {
            PlayerPrefs.SetInt("soundEffects", 1);
        }
        else if (isOnEffects == false)
        {
            PlayerPrefs.SetInt("soundEffects", 0);
        }
        Debug.Log("Sound Efects  : " + PlayerPrefs.GetInt("soundEffects"));
    }

    
    public void setGameMode(string gameMode)
    {
        PlayerPrefs.SetString("GameMode", gameMode);
        Debug.Log("GAME MODE :" + PlayerPrefs.GetString("GameMode"));
        isChangedMode = true;
    }

    private void setMaxReachedLevel()
    {
        // Starting at 1 keeps ReachedMaxLevel at least 1 with no progress; with saved levels 2 and
        // 5 it stores 5.
        int maxLevel=1;

        for (int i = 0; i < modeButtonsList.Count; i++)
        {
            string levelKey = "Level" + modeButtonsList[i].name;
            if (PlayerPrefs.GetInt(levelKey) > maxLevel)
            {
                maxLevel = PlayerPrefs.GetInt(levelKey);
            }
        }

        PlayerPrefs.SetInt("ReachedMaxLevel", maxLevel);
        Debug.Log("Reached MAX LEVEL : " + PlayerPrefs.GetInt("ReachedMaxLevel"));
    }


   


}
