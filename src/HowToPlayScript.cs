using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/* this script for simple informing to player about the level and its game mode */
public class HowToPlayScript : MonoBehaviour
{
    public TextMeshProUGUI starterText;
    public GameObject starterPanel;
    public GameObject RawImage;

    /// <summary>
    /// Stay empty except where Start fills them. howtoPlayText2 is set only for levels 1 and 2, so
    /// later levels show an empty second text.
    /// </summary>
    private string howtoPlayText1 = "";
    private string howtoPlayText2 = "";

    // Start is called before the first frame update

    void Start()
    {
        string gameMode = PlayerPrefs.GetString("GameMode");    // get the game mode name from user device
        int currentLevel = PlayerPrefs.GetInt("Level");         // get the level from user defice

        #region language setup

        if (Application.systemLanguage == SystemLanguage.Turkish)
        {
            howtoPlayText1 = "Toplari PATLATMAK ICIN\nYUKARIDA HAZIR YAZANA KADAR BEKLEYIN...";
            // Level 2 in Free mode replaces the level 1 hint with the colour-matching hint.
            if (currentLevel == 1 || currentLevel == 2)
            {
                if (gameMode.Equals("Free"))   // if current level game mode is free
                {
                    howtoPlayText2 = "Hareketli toplardan herhangi biri,merkezdeki\nbuyuk topun icinden gecerken ekran uzerinde\nherhangi bir yere dokunun...";
                    if (currentLevel == 2)
                    {
                        howtoPlayText2 = "Buyuk top ile ayni renkte olan kucuk top\nbuyuk topun icinden gecerken \nekrana dokunun...";
                    }
                }
                else if (gameMode.Equals("TimeLimited"))// if current level game mode is time
                {
                    howtoPlayText2 = "ilk topu patlattiginizda kum saati\\naktiflesecektir. sure bitmeden once\\ntoplardan birini daha patlatmalisiniz...";
                }
                else if (gameMode.Equals("Blocked"))// if current level game mode is blocked
                {
                    howtoPlayText2 = "bir gozunuz sandiklarda olmali.\nsandigina dogru giden top, koruma \nkapsulune carpmamalidir...";
                }
                else if (gameMode.Equals("Veteran"))// if current level game mode is veteran
                {
                    howtoPlayText2 = "artik hem sandik koruma kapsullerine\nhem de zaman karsi oynuyorsunuz...";
                }
                else
                {
                    howtoPlayText2 = "Buyuk top ile ayni renkte olan kucuk top,\n merkezdeki buyuk topun icinden gecerken \nekrana dokunun...";
                }
            }
        }
        else
        {
            howtoPlayText1 = "WAIT FOR THE TIMER'S FINISH \nTO POP SPHERES...";
            if (currentLevel == 1 || currentLevel == 2)
            {
                if (gameMode.Equals("Free"))   // if current level game mode is free
                {
                    howtoPlayText2 = "Tap anywhere on the screen when any\nof the moving spheres pass through\nthe large sphere in the center ...";
                    if (currentLevel == 2)
                    {
                        howtoPlayText2 = "Moving spheres; tap the screen as it\npasses through the big sphere, which\nis the same color as the big sphere ...";
                    }
                }
                else if (gameMode.Equals("TimeLimited")) // if current level game mode is time
                {
                    howtoPlayText2 = "sand clock will be activated when you\npop the first sphere. you must pop\nanother sphere before  time is finished...";
                }
                else if (gameMode.Equals("Blocked")) // if current level game mode is blocked
                {
                    howtoPlayText2 = "also watch out for the chests.\nany sphere should not hit \nthe protection capsule...";
                }
                else if (gameMode.Equals("Veteran")) // if current level game mode is veteran
                {
                    howtoPlayText2 = "you have to watch out both \ntime and protection capsule...";
                }
                else
                {
                    howtoPlayText2 = "Moving spheres; tap the screen as it\npasses through the big sphere, which\nis the same color as the big sphere ...";
                }
            }
        }
        #endregion
        StartCoroutine(afterStartText()); // coroutine for like a small tutorial
    }
    IEnumerator afterStartText()
    {
        // About 3 s of the first hint, then 10 s of the second. That is longer than the 4 s
        // gameplay countdown, which does not wait for this panel.
        starterPanel.GetComponent<Image>().enabled = true;
        RawImage.gameObject.SetActive(true);
        starterText.text = howtoPlayText1;
        yield return new WaitForSeconds(3);
        starterText.text = howtoPlayText2;
        yield return new WaitForSeconds(10);
        starterPanel.gameObject.SetActive(false);
    }
}
