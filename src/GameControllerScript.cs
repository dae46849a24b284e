using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using TMPro;

/* script for gameplay management */
public class GameControllerScript : MonoBehaviour
{
    /// <summary>
    /// Read from the saved "Level" in setUpLevel and shown in the start, success and failure
    /// titles.
    /// </summary>
    private int currentLevel;             // level number 
    private string currentGameMode;       // game mode name
    private bool isMatched;               // is going toward object can be popped
    /// <summary>
    /// Set while a matching sphere is inside the trigger, so a non-matching sphere entering at the
    /// same time cannot clear isMatched.
    /// </summary>
    private bool isAvailableObjectOnCenter; // block double popping
    
    /////////////////// PURPOSED PARENT GAME OBJECTS //////////
    public GameObject centeralPointForPaths;           // parent of path objects
    public GameObject treasureChestsPoint;            // parent of treasure chests
    public GameObject diamondPathHolder;              // parent of diamond path holders with generator script
    ////////////////////////////////////////////////////

    public Slider timeBarSlider;            // timebar reference in canvas

    private GameObject centeralObject;      // distributer central object game object
    private GameObject targetGameObject;    // current target object for popping 
    private GameObject lastPoppedGameObject;// last popped object for reset functionality 
    private AudioSource mAudioSource;       // object music player

    /////////////////////// PUBLIC REFERENCES //////////////////////////
    public List<GameObject> pathList = new List<GameObject>();
    public List<GameObject> objectList = new List<GameObject>();
    public AudioClip poppingSound;          // object popping SFX
    public AudioClip levelPassSFX;          // successful level pass SFX
    public AudioClip counterSFX;            // countering SFX
    public AudioClip magicSFX;              // magical effect SFX that is combo SFX
    public Animator centeralObjectAnimator; // distributer's animator
    public GameObject starterPanel;         // start panel of level scene
    public TextMeshProUGUI starterCountText;    // start panel description text
    public TextMeshProUGUI InteractiveTMP;      // to use combo animation TMP
    public Text collectedDiamondText;           // collected diamond count text in gems
    public Text combo2xText;                    // combo2x count text in gems
    public Text combo3xText;                    // combo3x count text in gems
    public Text totalDiamondText;               // total earned diamond count
    public GameObject endOfLevelPanelTitle;     // end panel title in succeed panel
    public GameObject failedLevelPanelTitle;    // end panel title in failed panel
    ////////////////////////////////////////////////////////////////

    ////////////////////// PRIVATE REFERENCES - OBJECTS AND RELATED VARIABLES ////////////
    private List<GameObject> treasureObjectList;
    /// <summary>
    /// Static, so the value stays after a scene load; it is recomputed at every successful level
    /// end.
    /// </summary>
    private static int totalDiamondCount;
    private int combo2xCount;
    private int combo3xCount;
    ////////////////////////////////////////////////////////////////

    ////////////////////////// PUBLIC VOID TRIGGERERS REFERENCES //////////////////////////////
    private bool isPlayable;        // is game playable starter panel panel effect
    private bool isSlowMotionActive;
    public float objectSpeed;    // pathed objects's game speed 
    private int earnedDiamondCount; // earned diamond for chests
    /// <summary>
    /// Seconds between the appearance of each path and its sphere in createPaths.
    /// </summary>
    private float objectCreatingTimeOut;        // in-game creating object time out. taken from the level designer
    public bool centeralObjectRotatationDirection;
    public bool isGamePaused;       // it triggers game pausing functionality
    //////////////////////////////////////////////////////////////////////////////////////////

    ////////////////////////////// GAME UI PANELS AND BUTTONS ///////////////////////
    public GameObject slowMotionButton; // slow motion boost button in top menu
    public GameObject pauseButton;      // pause bottom in top corner
    public GameObject pausePanel;              // pause panel
    public GameObject nextLevelPanel;          // next level panel that effects successful level pass-next level cycle
    public GameObject levelFailedPanel;     // to stop game and to say something to player that's lead to continue game casio
    public GameObject showerEffect;       // ColorShower Effect that is come up after target object is popped 
    private ParticleSystem.MainModule showerEffectSettings; // related effect settings property
    public GameObject fireWorksLeft;     // reference of left side fireworks object in level succeed panel
    public GameObject fireWorksRight;    // reference of right side fireworks object in level succeed panel
    public GameObject fireWorksCenter;   // reference of center fireworks object in level succeed panel
    ////////////////////////////////////////////////////////////////////////////////
    
    /////////////////////////// OPTIONAL BLOCKED CONTROLLERS ////////////////
    public GameObject chestStagePrefab;
    private GameObject chestStage;
    ///////////////////////////////////////////////////////////////////////
    
    /////////////////////////// COMBO CONTROLLERS ////////////
    private bool comboTimeCounterStarter;
    /// <summary>
    /// Combo window length in seconds. It counts down from the first pop of a window and is not
    /// restarted by later pops.
    /// </summary>
    private float comboTimer;
    /// <summary>
    /// Pops after the first one within the same window. 1 gives a 2x combo; 2 or more gives a 3x
    /// combo.
    /// </summary>
    private int comboCounter;
    ////////////////////////////////////////////////////////

    private int isSoundEffectsON;       // controls audio is on or of based on settings
    
    ////////////////////////////// LOCALIZATION REFERENCES ///////////////////////// 
    private string needMore = "NEED MORE DIAMOND !";
    private string levelFirst = "LEVEL ";
    private string levelSecond = " IS STARTING : ";
    private string levelReady = "Ready !";
    private string amazingString = "AMAZING !";
    private string excellentString = "EXCELLENT !";
    private string successString = " SUCCESS CONGRATULATIONS !";
    private string levelFailedString = " FAILED !";
    //////////////////////////////////////////////////////////////////////////////
    
    private bool isPlatformAndroid = true;     // platform test for android device
    
    /// <summary>
    /// Order matters: languageSetUps must run before setUpLevel writes texts, and the particle
    /// settings and audio source are set before the first createPaths step. That step waits
    /// objectCreatingTimeOut before using them.
    /// </summary>
    void Start()
    {
        languageSetUps();                   // localization method
        isSoundEffectsON = PlayerPrefs.GetInt("soundEffects");      // get saved audio effect settings from user
        comboTimer = 2; // combo timer
        // Keeps the display awake, since play needs no touch for long stretches.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;  // screen still on during the game

        Screen.fullScreen = true;   // screen size full
        #region bools setted
        isGamePaused = false;     // game is not paused in start
        #endregion

        #region chest stage instantiated
        // Spawned at runtime so setUpLevel can switch it to blocked mode for the Blocked and
        // Veteran modes.
        chestStage = Instantiate(chestStagePrefab, chestStagePrefab.transform.position, chestStagePrefab.transform.rotation);     //  chest stage object settings
        #endregion
        // Resets any time scale left over from a scene that was left while paused.
        Time.timeScale = 1;     // time runs at normal speed
        objectCreatingTimeOut = centeralPointForPaths.GetComponent<LevelDesignerScript>().objectCreationTimeOut;       // related object animation calling   
        objectSpeed = centeralPointForPaths.GetComponent<LevelDesignerScript>().objectSpeed; // pathed object speed is set using related path
        centeralObjectRotatationDirection = true; // distruter object rotation direction
        centeralObject = GameObject.FindGameObjectWithTag("centeralObject");    // finding and put disruter object reference

        StartCoroutine(createPaths());  // pathed object creating coroutine calling

        showerEffectSettings = showerEffect.GetComponent<ParticleSystem>().main;    // related effect settings property
        showerEffect.GetComponent<ParticleSystem>().Stop();                         // color shower effect is closed
        fireWorksLeft.GetComponent<ParticleSystem>().Stop();
        fireWorksRight.GetComponent<ParticleSystem>().Stop();
        fireWorksCenter.GetComponent<ParticleSystem>().Stop();
        mAudioSource = GetComponent<AudioSource>();         // music audio source connecting with this object

        StartCoroutine(setUpLevel());           // level settings and calling sequantly scheattled ui text that show up for even level time out and related game mode
    }

    void Update()
    {
        /* DETECTING MOUSE EVENT WHEN THE MOUSE IS CLICKED BUT IGNORING PAUSE AND SLOW MO BUTTON IN THE TOP CORNER!! */
        if (EventSystem.current.currentSelectedGameObject == null
        || !EventSystem.current.currentSelectedGameObject.Equals(pauseButton))
        {
            if (EventSystem.current.currentSelectedGameObject == null
            || !EventSystem.current.currentSelectedGameObject.Equals(slowMotionButton))
            {
                // Every tap reverses the sphere directions, whether it pops a sphere or fails the
                // level.
                if (Input.GetMouseButtonDown(0) && !isGamePaused && isPlayable)
                {
                    centeralPointForPaths.GetComponent<LevelDesignerScript>().changeObjectDirection(objectList);
                    // if there is an object object can be popped
                    if (isMatched)
                    {
                        #region target object setting stuff
                        // Null when no unopened chest of the sphere's colour is left.
                        targetGameObject.GetComponent<MoveOnPathScript>().mChest = findAvailableChest(targetGameObject);// founding and handling available chest object for target object
                        // Takes the sphere off its route, so it travels on toward mChest.
                        targetGameObject.GetComponent<MoveOnPathScript>().isRoutinMove = false;     // target object taken out of the path
                        #endregion

                        #region color shower effect handling stuff
                        showerEffectSettings.startColor = targetGameObject.GetComponent<Renderer>().material.color; // setting color of color shower 
                        showerEffect.GetComponent<ParticleSystem>().Play(); // color shower effect start playing
                        #endregion
                        
                        #region combo controlling stuff
                        // The first pop only opens the window. Each further pop before the window
                        // ends adds one to comboCounter.
                        if (comboTimeCounterStarter)
                        {
                            comboCounter++;
                        }
                        else if (!comboTimeCounterStarter)
                        {
                            comboTimeCounterStarter = true;
                        }
                        #endregion
                        
                        #region animator stuff for distrubeter object
                        centeralObjectAnimator.Play("CentralObjectPopping", -1, 0); // playing disrubter animation
                        #endregion
                        
                        #region after target object is popped
                        // Kept so that continueGameAfterFailed can bring this sphere back in
                        // Blocked and Veteran modes.
                        lastPoppedGameObject = targetGameObject;    // this variable keep lasted popped object for reset functionality
                        // Removed before the empty check below. Removing the last sphere is what
                        // ends the level.
                        objectList.Remove(targetGameObject);        // remove target object from list
                        // The time bar is active only in TimeLimited and Veteran modes; each pop
                        // restarts it.
                        if (timeBarSlider.gameObject.activeSelf)
                        {
                            timeBarSlider.GetComponent<TimeBarScript>().refreshTimer();     // reset timer if time limied or veteran game mode is started
                        }
                        if (objectList.Count > 0 && !isGamePaused)
                        {
                            // Skipped when the list is now empty, because the success sequence
                            // takes over.
                            centeralPointForPaths.GetComponent<LevelDesignerScript>().designToGamePlay(objectList, targetGameObject);   // after popping target object if there is movable objects game passing to design mode and back to gameplay mode as refreshing
                        }
                        if (isSoundEffectsON == 1)   // if effect is on
                        {
                            mAudioSource.PlayOneShot(poppingSound); // its object popping sound!   
                        }
                        // Cleared so that a second tap before another matching sphere enters
                        // counts as a miss.
                        isMatched = false;      // matching test is reset no target object in distrubuter anymore
                        #endregion
                        
                        #region if level is completed     
                        if (objectList.Count == 0)      // if there is no pathed object game is over yepiii :)
                        {
                            // A combo window still open at the last pop is dropped and gives no
                            // combo.
                            if (comboTimeCounterStarter)
                            {
                                comboTimer = 0;
                                comboTimeCounterStarter = false;
                            }
                            StartCoroutine(endOfLevelWithSucces()); // successful end of level coroutine and its related stuff
                        }
                        #endregion
                    }
                    else // failed scenario
                    {
                        // A miss leaves nothing to bring back on continue.
                        lastPoppedGameObject = null;
                        levelFailedMethod();    // level is failed if is not caught matched colors included object
                    }
                }

                #region combo counter controlling
                // Runs in the same frame as the tap, so a window can close in the frame its last
                // pop happened.
                if (comboTimeCounterStarter)
                {
                    comboTimer -= Time.deltaTime;
                    if (comboTimer <= 0)
                    {
                        comboTimeCounterStarter = false;
                        comboTimer = 2;
                        // A window with no further pops (comboCounter 0) gives nothing. For
                        // example, pops at 0 s, 0.8 s and 1.5 s give comboCounter 2 and a 3x combo
                        // when the window closes at 2 s.
                        if (comboCounter == 1)
                        {
                            combo2xCount++;
                            StartCoroutine(InteractiveTMPCaller(amazingString));
                        }
                        else if (comboCounter >= 2)
                        {
                            combo3xCount++;
                            StartCoroutine(InteractiveTMPCaller(excellentString));
                        }
                        comboCounter = 0;
                    }
                }
                #endregion

            }
        }

        /* rotation controlling for central distrubete object */
        #region central object rotation direction
        if (centeralObjectRotatationDirection)  // rotation client
        {
            centeralObject.transform.Rotate(Vector3.up * (objectSpeed * Time.timeScale) / 2.5f);
            centeralObject.transform.Rotate(Vector3.right * (objectSpeed * Time.timeScale) / 2.5f);
        }
        else if (!centeralObjectRotatationDirection)    // rotation counter client
        {

            centeralObject.transform.Rotate(Vector3.down * (objectSpeed * Time.timeScale) / 2.5f);
            centeralObject.transform.Rotate(Vector3.left * (objectSpeed * Time.timeScale) / 2.5f);
        }
        #endregion

        /* quit the game app when the back key is pressed */
        #region quit the app
        if (isPlatformAndroid && UnityEngine.Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        #endregion
    }

    /// <summary>
    /// The count is stored in PlayerPrefs, so it carries across scenes and sessions. Each success
    /// or failure adds one, and the 7th shows an ad and resets the count to 0.
    /// </summary>
    void checkAttemptsAndShowVideoAd()
    {
        PlayerPrefs.SetInt("AttempCount", PlayerPrefs.GetInt("AttempCount") + 1);
        if (PlayerPrefs.GetInt("AttempCount") >= 7)
        {
            centeralObject.GetComponent<VideoAdsController>().ShowVideoAd();
            PlayerPrefs.SetInt("AttempCount", 0);
        }
    }

    /// <summary>
    /// A zero time scale also stops the WaitForSeconds delays in running coroutines, such as the
    /// combo text and slow motion, until the game resumes.
    /// </summary>
    public void GamePause()
    {
        if (isGamePaused)
        {
            return;
        }
        isGamePaused = true;
        Time.timeScale = 0;
        pauseButton.gameObject.SetActive(false);
        pausePanel.gameObject.SetActive(true);
    }
    
    public void GameUnPause()
    {
        isGamePaused = false;
        Time.timeScale = 1;
        pauseButton.gameObject.SetActive(true);
        pausePanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Leaving the app or losing focus pauses a running level. Resuming is left to the pause panel.
    /// </summary>
    void OnApplicationFocus(bool hasFocus)
    {
        if (!hasFocus)
        {
            GamePause();
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            GamePause();
        }
    }

    /// <summary>
    /// Paths appear one at a time, objectCreatingTimeOut apart, each with a single sphere.
    /// </summary>
    IEnumerator createPaths() // all path created and each has a related game object
    { 
        for(int i = 0; i < centeralPointForPaths.GetComponent<LevelDesignerScript>().pathCount; i++) // number of path setted in level tab of path parent game oject
        { 
            GameObject currentPath;
            int starterP;
            if (i == 0) // if its the first path
            {
                currentPath = Instantiate(centeralPointForPaths.GetComponent<LevelDesignerScript>().pathSelector(), centeralPointForPaths.transform.position, centeralPointForPaths.transform.rotation);
                // The sphere starts at the middle waypoint. For example, 10 waypoints gives index
                // 5, and 7 gives 3.
                starterP = currentPath.GetComponent<EditorPathScript>().GetObjects().Count / 2;
                currentPath.gameObject.name = i.ToString();
                yield return new WaitForSeconds(objectCreatingTimeOut); // time out for animation of appearing
                if (isSoundEffectsON == 1)
                {
                    mAudioSource.PlayOneShot(poppingSound); // playing popping sound
                }
                centeralObjectAnimator.Play("CentralObjectPopping", -1, 0); // playing central object animation
                createObjects(currentPath, starterP);
                pathList.Add(currentPath);
                currentPath.transform.SetParent(centeralPointForPaths.transform);     // path is stated as children of the parent game object
            }
            else if (i > 0)
            {
                // Spreads the paths evenly over half a turn about the vertical axis. For example,
                // 4 paths sit at 0, 45, 90 and 135 degrees. Path 0 keeps the parent's rotation.
                float newAngle = i * (180f / centeralPointForPaths.GetComponent<LevelDesignerScript>().pathCount); // all paths is rotated for being centered

                currentPath = Instantiate(centeralPointForPaths.GetComponent<LevelDesignerScript>().pathSelector(), centeralPointForPaths.transform.position,Quaternion.Euler(0, newAngle, 0));       // path object instantiate with rotation fof centering
                starterP = currentPath.GetComponent<EditorPathScript>().GetObjects().Count / 2;
                currentPath.gameObject.name = i.ToString();
                yield return new WaitForSeconds(objectCreatingTimeOut); // time out for animation of appearing
                if (isSoundEffectsON == 1)
                {
                    mAudioSource.PlayOneShot(poppingSound); // playing popping sound
                }
                centeralObjectAnimator.Play("CentralObjectPopping", -1, 0); // playing central object animation
                createObjects(currentPath, starterP);
                pathList.Add(currentPath);
                currentPath.transform.SetParent(centeralPointForPaths.transform); // path is stated as children of the parent game object
            }
        }
    }
    void createObjects(GameObject objectPath, int starterPoint)     // object are created
    {
        GameObject temp;    // a game object for pathed object
        // Requires starterPoint to be a valid index into path_objs.
        temp = Instantiate(centeralPointForPaths.GetComponent<LevelDesignerScript>().mObject, objectPath.GetComponent<EditorPathScript>().path_objs[starterPoint].position, transform.rotation);      // pathed object instantiated and scene
        temp.gameObject.name = objectPath.name + ".Object";     // object is named
        #region objects generating settings for levels
        temp.GetComponent<MoveOnPathScript>().PathToFollow = objectPath.GetComponent<EditorPathScript>(); // path creating 
        temp.GetComponent<MoveOnPathScript>().currentWayPointID = starterPoint; // object detecting its way point in the path
        temp.GetComponent<MoveOnPathScript>().isPathSetted = true;  // trigger on path is succesful
        temp.GetComponent<MoveOnPathScript>().speed = objectSpeed; // object speed is setted
        centeralPointForPaths.GetComponent<LevelDesignerScript>().setObjectColorOnStart(temp);  // colors of objects setted
        #endregion
        objectList.Add(temp);                                       // object added to movable list
    }

    /// <summary>
    /// Returns the last unopened chest whose "Mesh1" colour equals the sphere's colour, or null if
    /// there is none.
    /// </summary>
    GameObject findAvailableChest(GameObject targetObject)       // if each time matched colors popped there is available chest that also matches with color 
    {
        GameObject tempChest = null; // spesific chest setting 
        for (int i = 0; i < treasureObjectList.Count; i++)
        {
            if (targetObject.GetComponent<Renderer>().material.color == treasureObjectList[i].transform.Find("Mesh1").GetComponent<Renderer>().material.color && !treasureObjectList[i].GetComponent<chestScript>().isOpened) // if detecting an available chest it come that
            {
                tempChest = treasureObjectList[i];
            }
        }
        return tempChest;
    }

    public void goMainMenu()        // go mmin menu methot for main menu scene caller
    {
        Time.timeScale = 1;       
        SceneManager.LoadScene("Menu"); // main menu scene caller
    }

    /// <summary>
    /// Scene names must be level numbers, and each level's build index must be one more than its
    /// name. For example, scene "4" loads build index 5.
    /// </summary>
    public void goNextLevel()   // go next level method for main menu scene caller
    {
        SceneManager.LoadScene(int.Parse(SceneManager.GetActiveScene().name) + 1);     //  next level sceen caller 
    }

    /// <summary>
    /// Reloads by build index equal to the scene name, so it relies on the same name-to-index rule.
    /// </summary>
    public void playAgainCurrentLevel()
    {
        SceneManager.LoadScene(int.Parse(SceneManager.GetActiveScene().name));     //  current level sceen caller
    }
    
    /// <summary>
    /// If the game is paused or failed during the first 1.5 s, no reward is given or saved, but the
    /// ad attempt still counts.
    /// </summary>
    IEnumerator endOfLevelWithSucces()
    {
        yield return new WaitForSeconds(1.5f);
        if (!isGamePaused)
        {
            if (isSoundEffectsON == 1)
            {
                mAudioSource.PlayOneShot(levelPassSFX);
            }
            pauseButton.gameObject.SetActive(false);
            timeBarSlider.gameObject.SetActive(false);
            slowMotionButton.gameObject.SetActive(false);
            // Blocks further taps and pause handling while the result panel is shown.
            isGamePaused = true;
            centeralObjectAnimator.Play("CentralObjectPopping", -1, 0); // playing disrubter animation
            fireWorksLeft.GetComponent<ParticleSystem>().Play();
            fireWorksRight.GetComponent<ParticleSystem>().Play();
            fireWorksCenter.GetComponent<ParticleSystem>().Play();
            
            yield return new WaitForSeconds(1.5f);
            // Counts chests holding a diamond and adds them to earnedDiamondCount.
            for (int i = 0; i < treasureObjectList.Count; i++)   // count all earned diamonds on related chests as a total
            {
                if (treasureObjectList[i].GetComponent<chestScript>().isContainDiamond)
                {
                    earnedDiamondCount++;
                }
            }
            
            #region starter gui settings
            endOfLevelPanelTitle.GetComponent<Text>().text = levelFirst + currentLevel + successString;
            nextLevelPanel.gameObject.SetActive(true);
            #endregion

            yield return new WaitForSeconds(0.5f);
            StartCoroutine(countDiamondsOnText(collectedDiamondText, earnedDiamondCount));
            StartCoroutine(countCombosOnText(combo2xText, combo2xCount,"2x"));
            StartCoroutine(countCombosOnText(combo3xText, combo3xCount, "3x"));
            // Chests count 1 each, 2x combos 2 each and 3x combos 3 each. For example, 5 diamonds,
            // 2 double and 1 triple give 5 + 4 + 3 = 12.
            totalDiamondCount = earnedDiamondCount + (combo2xCount*2) +(combo3xCount*3); // calculation for diamond purpose for gained within combos and chests
            StartCoroutine(countDiamondsOnText(totalDiamondText, totalDiamondCount));

            #region incremented total saved diamond in user device for store purpose
            // Saved right away, while the counting animations are still running.
            PlayerPrefs.SetInt("TotalDiamond", PlayerPrefs.GetInt("TotalDiamond") + totalDiamondCount);

            #region incremented and saved level per mode
            // The next level is taken from the scene name, not from currentLevel. Each mode keeps
            // its own copy of it.
            PlayerPrefs.SetInt("Level", int.Parse(SceneManager.GetActiveScene().name) + 1);
            
            if (currentGameMode.Equals("Free"))
            {
                PlayerPrefs.SetInt("LevelFree", PlayerPrefs.GetInt("Level"));
            }
            else if (currentGameMode.Equals("TimeLimited"))
            {
                PlayerPrefs.SetInt("LevelTimeLimited", PlayerPrefs.GetInt("Level"));
            }
            else if (currentGameMode.Equals("Blocked"))
            {
                PlayerPrefs.SetInt("LevelBlocked", PlayerPrefs.GetInt("Level"));
            }
            else if (currentGameMode.Equals("Veteran"))
            {
                PlayerPrefs.SetInt("LevelVeteran", PlayerPrefs.GetInt("Level"));
            }
            #endregion
            #endregion
        }
        yield return new WaitForSeconds(1.0f);
        checkAttemptsAndShowVideoAd();
    }

    /// <summary>
    /// Counts 1..count at 0.1 s each. With count 0 the text is left as it was.
    /// </summary>
    IEnumerator countDiamondsOnText(Text textArea, int count)       // to count total diamonds
    {
        for (int i = 1; i <= count; i++)
        {
            textArea.text = i.ToString();   // writen text
            if (isSoundEffectsON == 1)
            { 
                mAudioSource.PlayOneShot(counterSFX); // plays the sound object
            }
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(0.2f);
    }

    IEnumerator countCombosOnText(Text textArea, int count,string type) // to count combos
    {
        for (int i = 1; i <= count; i++)
        {
            if (type.Equals("2x"))
            {
                textArea.text = "2x" + i.ToString();   // writen text
            }else if (type.Equals("3x"))
            {
                textArea.text = "3x" + i.ToString();   // writen text
            }
            
            if (isSoundEffectsON == 1)
            {
                mAudioSource.PlayOneShot(counterSFX); // plays the sound object
            }
            yield return new WaitForSeconds(0.1f);
        }

        // Unlike countDiamondsOnText, a zero count still writes "0".
        if (count == 0)
        {
            textArea.text = "0";
        }
        yield return new WaitForSeconds(0.2f);
    }

    IEnumerator InteractiveTMPCaller(string interactiveText)        //  calling TMP for combo interactive animation
    {
        yield return new WaitForSeconds(0.2f);
        InteractiveTMP.text = interactiveText;
        if (isSoundEffectsON == 1)
        {
            mAudioSource.PlayOneShot(magicSFX); // magic SFX
        }
        InteractiveTMP.GetComponent<Animator>().Play("InteractiveTMPAnimation", -1, 0);     // its animation of text that popping and dissapearing. as it does scale of the text getting bigger
    }

    /// <summary>
    /// Does not set Time.timeScale, so spheres keep moving until levelFailed hides them.
    /// </summary>
    public void levelFailedMethod() // when you failed its level failed method to stop game and wait for player decision
    { 
        isGamePaused = true;        // stopping the game
        if (timeBarSlider.gameObject.activeSelf)
        {
            timeBarSlider.GetComponent<TimeBarScript>().isTimerStarting = false;        // stopping the timer
        }
        StartCoroutine(levelFailed());
    }

    IEnumerator levelFailed()                                                   // level failed method
    {
        // Spheres are deactivated, not destroyed, so continueGameAfterFailed can show them again.
        for (int i = 0; i < objectList.Count; i++)                              // all moving objects popping or errasing from scene with related effect
        {
            if (isSoundEffectsON == 1)
            {
                mAudioSource.PlayOneShot(poppingSound);                         // sound effect
            }
            centeralObjectAnimator.Play("CentralObjectPopping", -1, 0);         // playing animation of disrubter object
            showerEffect.gameObject.transform.position = objectList[i].gameObject.transform.position;   // position of color shower effect
            showerEffectSettings.startColor = objectList[i].GetComponent<Renderer>().material.color;    // color of clor shower effect setting
            showerEffect.GetComponent<ParticleSystem>().Play();     // play color shower effect body
            objectList[i].SetActive(false);     // object errasing from scene
            yield return new WaitForSeconds(0.15f);
        }
        showerEffect.gameObject.transform.position = centeralPointForPaths.gameObject.transform.position; // color shower position setting after last object destroyed
        showerEffectSettings.startColor = Color.red;    // color shower color setting session
        showerEffect.GetComponent<ParticleSystem>().Play(); // play color shower effect body
        yield return new WaitForSeconds(0.15f);
        failedLevelPanelTitle.GetComponent<Text>().text = levelFirst + currentLevel + levelFailedString;    // level failed title text setting after clor shower showed up
        levelFailedPanel.gameObject.SetActive(true);    // level failed panel showws up with current level text
        pauseButton.gameObject.SetActive(false);        // pause button gone
        yield return new WaitForSeconds(0.75f);
        checkAttemptsAndShowVideoAd();
    }

    /// <summary>
    /// A continue costs 20 stored diamonds. StartCoroutine runs up to the first wait right away, so
    /// the panel is already hidden when the cost is saved.
    /// </summary>
    public void continueWithDiamondsMethod()        // utilizing diamonds to continue game scenario
    { 
        int totalSavedDiamond = PlayerPrefs.GetInt("TotalDiamond"); // get total saved diamonds
        
        if (totalSavedDiamond >= 20)
        {
            StartCoroutine(continueGameAfterFailed());      // continue game if enough diamond to continue game from failed
            PlayerPrefs.SetInt("TotalDiamond", totalSavedDiamond - 20);
        }else if(totalSavedDiamond < 20)
        {
            // With too few diamonds the panel stays open and only its title changes.
            failedLevelPanelTitle.GetComponent<Text>().text = needMore; // not enough diamonds to continue
        }
        
         
    }
    
    public void continueWithAdsMethod()
    {
        StartCoroutine(continueGameAfterFailed());
    }
    
    IEnumerator continueGameAfterFailed()   // continue game after triggered failed level
    { 
        levelFailedPanel.gameObject.SetActive(false);   // related get deactivate of level failed panel
        pauseButton.gameObject.SetActive(true);         // pause button show up
        yield return new WaitForSeconds(0.15f);
        // Only Blocked and Veteran modes bring back the last popped sphere, which may have been
        // lost against a chest's capsule.
        if (PlayerPrefs.GetString("GameMode").Equals("Blocked") || PlayerPrefs.GetString("GameMode").Equals("Veteran")) // game mode based control
        {
            // Null after a miss, so a failure caused by a wrong tap brings nothing back.
            if (lastPoppedGameObject != null && lastPoppedGameObject.tag == "Sphere1")    // if object not colliding any protective shield of any chest while dissapearing to return it scheattle
            {
                // Guarded so the sphere is not added twice when it was never removed or was
                // already re-added.
                if (!objectList.Contains(lastPoppedGameObject))     // game object added to movable object list
                {
                    objectList.Add(lastPoppedGameObject);
                }
                if (!lastPoppedGameObject.activeSelf) // if game obj is inactive which means just dissapered from sceene then it makes it visible
                {
                    lastPoppedGameObject.SetActive(true);
                }
                lastPoppedGameObject.GetComponent<MoveOnPathScript>().isPathSetted = false; //  paths and obj scheduled once more
                centeralPointForPaths.GetComponent<LevelDesignerScript>().reAddTargetObjectAndReDesignGame(objectList, lastPoppedGameObject);    //  reorganize sceene
            }
        }
        if (timeBarSlider.gameObject.activeSelf)
        {
            timeBarSlider.GetComponent<TimeBarScript>().refreshTimer(); // if time limited 
        }

        /* after that resurrect session for pathed objects return back to its way and game continues caller*/ 
        for (int i = 0; i < objectList.Count; i++)
        {
            if (isSoundEffectsON == 1)
            {
                mAudioSource.PlayOneShot(poppingSound);
            }                             // popping sound
            centeralObjectAnimator.Play("CentralObjectPopping", -1, 0);  // central object animation
            showerEffect.gameObject.transform.position = objectList[i].gameObject.transform.position;   // position of shower effect near or behind the location of the object 
            showerEffectSettings.startColor = objectList[i].GetComponent<Renderer>().material.color;    // setting color shower color
            showerEffect.GetComponent<ParticleSystem>().Play();     // color shower effect playes up
            objectList[i].SetActive(true);    // game object retake back to session
            yield return new WaitForSeconds(0.15f);
        }
        showerEffect.gameObject.transform.position = centeralPointForPaths.gameObject.transform.position; // returning back color shower effect session position for next purpose
        // Taps are accepted again only after every sphere has reappeared.
        isGamePaused = false;
    }

    /// <summary>
    /// Ignored when no boosts are stored or one is already running, so boosts never stack.
    /// </summary>
    public void slowMotionMethod(int seconds)   // slow motion boost controlling
    {
        if (PlayerPrefs.GetInt("SlowMotionBoostCount") > 0 && !isSlowMotionActive)
        {
            StartCoroutine(slowMotion(seconds));
        }
    }
    
    IEnumerator slowMotion(int slowMotionTime) // thats defines mechanisme of slow motion
    {
        isSlowMotionActive = true; 
        slowMotionButton.GetComponentInChildren<Image>().fillAmount = 0;
        float temp_speed;
        PlayerPrefs.SetInt("SlowMotionBoostCount",PlayerPrefs.GetInt("SlowMotionBoostCount")-1);     // decreasing time in user device
        slowMotionButton.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("SlowMotionBoostCount").ToString(); // boost text refresh
        temp_speed = 0; // temp value holder set

        // Slowing by a third and later speeding up by half gives back the same speed. For example,
        // 9 becomes 6, and 6 + 3 = 9.
        objectSpeed += (-objectSpeed / 3);  // speed setted for path coloured objects
        // Only spheres in objectList at this moment are slowed; the same list is sped up again at
        // the end.
        for(int i = 0; i < objectList.Count; i++) // like same like that
        {
            temp_speed = objectList[i].GetComponent<MoveOnPathScript>().speed;  
            temp_speed += ( - temp_speed / 3);
            objectList[i].GetComponent<MoveOnPathScript>().speed = temp_speed;   
        }
        slowMotionButton.GetComponentInChildren<RawImage>().color = Color.green; // boost button become green as activated

        int counter = 0;

        // Runs slowMotionTime * 10 + 1 ticks of 0.1 s of scaled time. For example, 5 s gives 51
        // ticks, and the fill goes past 1 on the last tick. Pausing stretches it.
        do
        {
            yield return new WaitForSeconds(0.1f);
            counter++;
            slowMotionButton.GetComponentInChildren<Image>().fillAmount = counter / (slowMotionTime * 10f);
        } while (counter <= (slowMotionTime * 10)); // pass the current time and boost activatione end estimation

        objectSpeed += (objectSpeed / 2);   // normilizing speed
        for (int i = 0; i < objectList.Count; i++)
        {
            temp_speed = objectList[i].GetComponent<MoveOnPathScript>().speed;
            temp_speed += (temp_speed / 2);
            objectList[i].GetComponent<MoveOnPathScript>().speed = temp_speed;
        }
        slowMotionButton.GetComponentInChildren<RawImage>().color = Color.white;// boost button become normal after the effect show up
        isSlowMotionActive = false;
    }

    /// <summary>
    /// Modes other than the four listed keep the scene's default time bar and chest setup.
    /// </summary>
    IEnumerator setUpLevel() // according to passed level and game mode description is visiable and countdown settings
    {
        currentLevel = PlayerPrefs.GetInt("Level");
        currentGameMode = PlayerPrefs.GetString("GameMode");
        if (currentGameMode.Equals("Free")) 
        {
            timeBarSlider.gameObject.SetActive(false);  // timer go away
        }
        else if (currentGameMode.Equals("TimeLimited"))// if level game mode is time
        {
            timeBarSlider.gameObject.SetActive(true); // timer will be will appear
        }
        else if (currentGameMode.Equals("Blocked"))// if level game mode is Blocked
        {
            chestStage.GetComponent<ChestStageScript>().startBlockedMode();  // chest decoration with shied capsules will be show up
        }
        else if (currentGameMode.Equals("Veteran")) // if level game mode is veteran
        {
            chestStage.GetComponent<ChestStageScript>().startBlockedMode();  // chest decoration with shied capsules will be show up
            timeBarSlider.gameObject.SetActive(true); // timer will appear
        }
        slowMotionButton.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("SlowMotionBoostCount").ToString();  // initial boost set

        // Taps are blocked for the 3-2-1 countdown and the "Ready" second, about 4 s in all.
        isPlayable = false; // playable is set 
        starterPanel.gameObject.SetActive(true);    // for a bit of minutes time out at starter of the game canvas will come up

        /* this wouldn't be soo much eye grabber but just a few seconds to player understand the silly its gameplay abd whar are the related game objects and purpose. hhmmmm lastly count down to start and unavel the game */
        for (int i = 3; i > 0; i--)
        {
            starterCountText.text = levelFirst + currentLevel + levelSecond + i.ToString();
            yield return new WaitForSeconds(1f);
        }

        starterCountText.text = levelReady;
        yield return new WaitForSeconds(1f);
        starterPanel.gameObject.SetActive(false);

        // Read only after the countdown. No pop can happen before this, because isPlayable is
        // still false.
        treasureObjectList = treasureChestsPoint.GetComponent<TreasureControllerScript>().getTreasureObjectList();    // check the available chests in spesific level initial configuration
        isPlayable = true;
    }

    private void OnTriggerEnter(Collider collision) // trigger for detecting if there object waiting in distrubuter object center
    {
        // Compares exact material colours. Spheres and chests must use the very same colour values
        // as this object.
        if (collision.GetComponent<Renderer>().material.color == this.transform.GetComponent<Renderer>().material.color)
        {
            isMatched = true;
            isAvailableObjectOnCenter = true;
            targetGameObject = collision.gameObject;
        }
        else
        {
            // A non-matching sphere entering while a matching one is inside leaves isMatched true.
            if (!isAvailableObjectOnCenter)
            {
                isMatched = false;
            }
        }
    }

    /// <summary>
    /// Only a matching sphere leaving clears the state. A non-matching one leaving changes nothing.
    /// </summary>
    private void OnTriggerExit(Collider collision)
    {
        if (collision.GetComponent<Renderer>().material.color == this.transform.GetComponent<Renderer>().material.color)
        {
            isAvailableObjectOnCenter = false;
            isMatched = false;
        }
    }
    
    private void languageSetUps()// for localization purposes
    {
        #region EN USA : ENG OR TURKISH LANGUAGE                                       
        // Any system language other than Turkish keeps the English defaults.
        if (Application.systemLanguage == SystemLanguage.Turkish)
        {
            needMore = "DAHA FAZLA ELMAS LAZIM !";
            levelFirst = "SEVIYE ";
            levelSecond = " BASLIYOR : ";
            levelReady = "HAZIR !";
            amazingString = "HARIKA !"; 
            excellentString = "MUKEMMEL !"; 
            successString = " TAMAMLANDI TEBRIKLER !"; 
            levelFailedString = " BASARISIZ !";
        }
        #endregion
    }
}
