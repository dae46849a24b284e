/*
 * A shop button that trades diamonds for slow-motion boosts, with both counts kept in PlayerPrefs.
 * Start writes the price and reward labels. On purchase, a short balance shows the "Diamond"
 * message. Otherwise the boosts are added at once and a coroutine counts the displayed total down,
 * saving the new balance at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class BuyBoostButtonScript : MonoBehaviour
{
    public int requiredDiamond;
    public int givingSlowMotionBoostCount;

    public TextMeshProUGUI requiredDiamondText;
    public TextMeshProUGUI givingSlowMotionBoostCountText;
    // Start is called before the first frame update
    void Start()
    {
        requiredDiamondText.text = requiredDiamond.ToString();
        givingSlowMotionBoostCountText.text = "x" + givingSlowMotionBoostCount.ToString();
    }

    public void BuyBoostMethod()
    {
        if (requiredDiamond > PlayerPrefs.GetInt("TotalDiamond"))
        {
            GameObject.FindGameObjectWithTag("innerShopMessagePanelTag").GetComponent<MessagePanelScript>().showMessage("Diamond");
        }
        else
        {
            int newTotalDiamond = PlayerPrefs.GetInt("TotalDiamond") - requiredDiamond;
            // TotalDiamond is saved only when the countdown finishes. Going from 30 to 20 takes 11
            // steps of 0.05 s, about 0.55 s, and PlayerPrefs holds 30 until then.
            StartCoroutine(setNewTotalDiamondCount(newTotalDiamond));
            PlayerPrefs.SetInt("SlowMotionBoostCount", PlayerPrefs.GetInt("SlowMotionBoostCount") + givingSlowMotionBoostCount);
            Debug.Log("Boost cout :" + PlayerPrefs.GetInt("SlowMotionBoostCount"));

        }
    }

    IEnumerator setNewTotalDiamondCount(int newAmount)
    {

        // The loop includes newAmount, so the last label shown is the new balance; with a price of
        // 0 it runs once.
        for (int i = PlayerPrefs.GetInt("TotalDiamond"); i >= newAmount; i--)
        {

            GameObject.FindGameObjectWithTag("totalDiamondCountTextTag").GetComponent<TextMeshProUGUI>().text = i.ToString();
            yield return new WaitForSeconds(0.05f);
        }


        PlayerPrefs.SetInt("TotalDiamond", newAmount);

    }

}
