/*
 * Runs the main menu. Awake writes default PlayerPrefs on the first launch and switches the UI
 * labels to Turkish when the system language is Turkish. Start then shows the current mode's level
 * on the play button, starts the menu music and writes the share image to the temporary cache.
 * Menu buttons call navigateMenuCamera, which stores a target that Update slerps the main camera
 * toward each frame. Update also pauses or resumes the music to follow the musicSetting pref and
 * quits on Escape. Awake has to run before Start so the play button prefix is already localized
 * when the label is built.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.IO;

public class MenuControlScript : MonoBehaviour
{

    /// <summary>
    /// The camera that gets rotated; cameraTargetTransform holds the wanted orientation and is null
    /// while no rotation is pending.
    /// </summary>
    Transform cameraTransfrom;
    Transform cameraTargetTransform;

    public GameObject menuControllerPanel;

    /// <summary>
    /// The canvas that the panel returns to after each camera step in Update.
    /// </summary>
    Transform mCanvas;

    AudioSource backgroundMusic;

    public TextAsset sharingImage;

    /// <summary>
    /// Prefix of the play button label; languageModification may replace it, so it must run before
    /// the label is built.
    /// </summary>
    string playButtonFirstPart = "LEVEL ";

    string sharingText = "";

    string sharinImageLocation = "";

    /// <summary>
    /// PlayerPrefs key for the current mode's level, built as "Level" + GameMode; for example
    /// GameMode "Free" gives "LevelFree".
    /// </summary>
    string currentGameModePrefName = "";

    /// <summary>
    /// Decides whether the Escape key quits the app in Update.
    /// </summary>
    bool isPlatformAndroid = true;

    public TextMeshProUGUI playButtonTMP;
    public TextMeshProUGUI rewardButtonTMP;

    public TextMeshProUGUI settingsPanelTMP;
    public TextMeshProUGUI soundSettingsPanelTMP;
    public TextMeshProUGUI musicTMP;
    public TextMeshProUGUI sfxTMP;
    public TextMeshProUGUI gameModeSettingsTMP;
    public TextMeshProUGUI freeTMP;
    public TextMeshProUGUI freeExpTMP;
    public TextMeshProUGUI timeLimitedTMP;
    public TextMeshProUGUI timeLimitedExpTMP;
    public TextMeshProUGUI blockedTMP;
    public TextMeshProUGUI blockedExpTMP;
    public TextMeshProUGUI veteranTMP;
    public TextMeshProUGUI veteranExpTMP;
    public TextMeshProUGUI innerShopTMP;
    public TextMeshProUGUI shapeTMP;
    public TextMeshProUGUI trailTMP;
    public TextMeshProUGUI boostTMP;
    

    void Awake(){
        // GetInt returns 0 for a missing key, so a fresh install reads 0 here and gets the
        // defaults. setUpSettingsForFirstStart stores 1, which stops this from running again.
        if (PlayerPrefs.GetInt("firstSetUp").Equals(0)){
            setUpSettingsForFirstStart();
        }
        languageModification();
    }
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.fullScreen = true;

        // Example: GameMode "Free" with LevelFree = 3 gives "LEVEL 3", or "SEVIYE 3" in Turkish.
        currentGameModePrefName = "Level" + PlayerPrefs.GetString("GameMode");
        playButtonTMP.text = playButtonFirstPart + PlayerPrefs.GetInt(currentGameModePrefName).ToString();
        cameraTransfrom = Camera.main.transform;
        // The panel's original parent is kept so Update can put the panel back after briefly
        // parenting it to the camera.
        mCanvas = menuControllerPanel.transform.parent; 
        
        backgroundMusic = GetComponent<AudioSource>();
        backgroundMusic.Play();

        // The music is started and then paused, so it stays loaded but silent when disabled;
        // Update resumes it once musicSetting becomes 1.
        if (PlayerPrefs.GetInt("musicSetting") == 0){
            backgroundMusic.Pause();
        }

        // The TextAsset bytes are written to a real file because the share call below takes a file
        // path.
        sharinImageLocation = Path.Combine(Application.temporaryCachePath,"sharinImage.png");
        File.WriteAllBytes(sharinImageLocation, sharingImage.bytes);
    }

    void Update()
    {
        if (cameraTargetTransform != null){
            
            // While the panel is a child of the camera, rotating the camera carries the panel
            // along. SetParent keeps the world pose by default, so returning the panel to the
            // canvas leaves it where the camera moved it.
            menuControllerPanel.transform.SetParent(cameraTransfrom);
            // Each frame covers a fraction 10*deltaTime of the remaining angle, roughly a sixth at
            // 60 fps, so the camera eases in toward the target.
            cameraTransfrom.rotation = Quaternion.Slerp(cameraTransfrom.rotation,cameraTargetTransform.rotation,10*Time.deltaTime);
            menuControllerPanel.transform.SetParent(mCanvas);
            Debug.Log("parental");
            // Quaternion == counts nearly equal rotations as equal, so the shrinking gap
            // eventually matches, which clears the target and stops the motion.
            if (cameraTransfrom.rotation == cameraTargetTransform.rotation){
                cameraTargetTransform = null;
            }
        }

        // Polled every frame so a toggle elsewhere that writes musicSetting takes effect at once;
        // any value other than 0 or 1 leaves the music as it is.
        if (PlayerPrefs.GetInt("musicSetting") == 0){
            backgroundMusic.Pause();
        }else if (PlayerPrefs.GetInt("musicSetting") == 1){
            backgroundMusic.UnPause();
        }

        if (isPlatformAndroid){
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
        }
        
    }


    public void playGame(){

        // 0 means the key is missing, so the first level is used.
        if (PlayerPrefs.GetInt("Level") == 0){
            PlayerPrefs.SetInt("Level",1);
        }

       
       
            // Scenes are loaded by a name equal to the level number; for example Level 4 loads the
            // scene named "4".
            UnityEngine.SceneManagement.SceneManager.LoadScene(PlayerPrefs.GetInt("Level").ToString());
        
    }


    public void shareButton(){

        // For languages other than these two, sharingText keeps its previous value, which starts
        // empty.
        if (Application.systemLanguage == SystemLanguage.Turkish){
            sharingText = "Kör müsün ? Test et !!";
        }else if (Application.systemLanguage == SystemLanguage.English){
            sharingText = "Are you blind ? Test it now !!";
        }

        new NativeShare()
        .AddFile(sharinImageLocation)
        .SetText(sharingText)
        .Share();
        
        Debug.Log("Loc: "+sharinImageLocation);
    }

    


    public void navigateMenuCamera(Transform subMenuTransform){
        cameraTargetTransform = subMenuTransform;
        // currentSelectedGameObject is the button just clicked, so this has to be called from a
        // button click for the highlight to land on that button.
        setBackgroundToSelectedButton(menuControllerPanel,EventSystem.current.currentSelectedGameObject);
    }



    public void setBackgroundToSelectedButton(GameObject mControllerPanel, GameObject selectedButton){
        
        Color color = Color.white;
        // Every button under the panel first becomes fully transparent white, so only the selected
        // one ends up highlighted.
        foreach(Button button in mControllerPanel.GetComponentsInChildren<Button>()){
            color.a = 0f; 
            button.GetComponent<Image>().color = color; 
        }

        // An alpha of 40/255 (about 0.16) on white gives a faint highlight.
        color.a = 40.0f/255.0f;
        selectedButton.GetComponent<Image>().color = color;
 

        // Going back home rebuilds the play label, since the game mode may have changed in the
        // settings panel.
        if (selectedButton.name.Equals("homeButton")){
            currentGameModePrefName = "Level" + PlayerPrefs.GetString("GameMode");
            playButtonTMP.text = playButtonFirstPart + PlayerPrefs.GetInt(currentGameModePrefName).ToString();
        }
    }


    private void setUpSettingsForFirstStart(){
        PlayerPrefs.SetInt("firstSetUp",1);
        PlayerPrefs.SetInt("soundEffects",1);
        PlayerPrefs.SetInt("musicSetting",1);
        PlayerPrefs.SetInt("Level",1);
        PlayerPrefs.SetInt("TotalDiamond",100);
        PlayerPrefs.SetInt("SlowMotionBoostCount", 5);

        PlayerPrefs.SetString("GameMode","Free");
        PlayerPrefs.SetInt("LastCompletedMission",0);
        PlayerPrefs.SetInt("AttempCount",0);
        PlayerPrefs.SetInt("TotalDiamond",100);
        PlayerPrefs.SetString("UnlockedShapes","");
        PlayerPrefs.SetString("ChoosenShape","");
        PlayerPrefs.SetString("UnlockedTrails","");
        PlayerPrefs.SetString("ChoosenTrail","");
        // Each mode has its own level counter, matching the "Level" + GameMode key that the play
        // label reads.
        PlayerPrefs.SetInt("LevelFree",1);
        PlayerPrefs.SetInt("LevelTimeLimited",1);
        PlayerPrefs.SetInt("LevelBlocked",1);
        PlayerPrefs.SetInt("LevelVeteran",1);
        
    }

    void languageModification(){
        // Only Turkish is handled; in any other language the labels keep the text set on the
        // objects.
        if (Application.systemLanguage == SystemLanguage.Turkish){
            playButtonFirstPart = "SEVIYE ";


            rewardButtonTMP.text = "EKSTRA\nYAVASLATICI \nKAZAN !";

            settingsPanelTMP.text = "AYARLAR";
            soundSettingsPanelTMP.text = "SES AYARLARI";
            musicTMP.text = "Menu Muzik";
            sfxTMP.text = "Ses Efektleri";
            gameModeSettingsTMP.text = "OYUN AYARLARI";
            freeTMP.text = "Serbest Mod";
            freeExpTMP.text = "Hamle suresi ve koruma kapsulleri yoktur.";
            timeLimitedTMP.text = "Hamle Sureli";
            timeLimitedExpTMP.text = "Ilk hamleden sonra zamana karsi oyna.";
            blockedTMP.text = "Engelli";
            blockedExpTMP.text = "Koruma kapsullerine dikkat etmelisin.";
            veteranTMP.text = "Engelli ve Hamle Sureli";
            veteranExpTMP.text = "Hamle suresi ve koruma kapsulleriyle oyna.";
            innerShopTMP.text = "MARKET";
            shapeTMP.text = "Toplar";
            trailTMP.text = "Kuyruklar";
            boostTMP.text = "Oyun";
        }
    }

}
