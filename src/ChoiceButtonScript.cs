/*
 * A shop grid entry for a shape or a trail; the parent PopulateGridLayout's gridname decides which
 * kind. Update hides the lock panel once the entry is unlocked and shows the selected panel while
 * the saved choice matches. A click either attempts an unlock or applies the entry to theTarget.
 * For shapes it copies the swap object's mesh; for trails it copies the trail material. unlock
 * checks the diamond and level needs from InventoryObjectScript against PlayerPrefs. If one is not
 * met, it names the shortfall in the message panel. Otherwise it records the unlock through
 * InnerShopScript, counts the displayed diamonds down and applies the entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class ChoiceButtonScript : MonoBehaviour
{
    public GameObject swapObject;
    public GameObject theTarget;
    public GameObject lockedPanel;
    public GameObject selectedPanel;
    public GameObject diamondCountIcon;
    public GameObject RequiredDiamondText;
    public GameObject RequiredLevelText;
    public bool isUnlocked = false;
    public bool isSelected = false;
    private void Update()
    {
        // This only hides the lock panel; nothing in Update shows it again if isUnlocked becomes
        // false.
        if (isUnlocked == true)
        {
            lockedPanel.SetActive(false);
        }
        // Any gridname other than "shapes" or "trails" leaves selectedPanel as it is.
        if (transform.GetComponentInParent<PopulateGridLayout>().gridname.Equals("shapes"))
        {
            // The selected panel compares this button's own name with the saved value, but
            // swapMeshOrTrail saves swapObject's name. A pick therefore shows only when the two
            // names are the same.
            if (transform.name.Equals(PlayerPrefs.GetString("ChoosenShape")))
            {
                selectedPanel.SetActive(true);
            }
            else if (!transform.name.Equals(PlayerPrefs.GetString("ChoosenShape")))
            {
                selectedPanel.SetActive(false);
                return;
            }
        }
        else if (transform.GetComponentInParent<PopulateGridLayout>().gridname.Equals("trails"))
        {
            if (transform.name.Equals(PlayerPrefs.GetString("ChoosenTrail")))
            {
                selectedPanel.SetActive(true);
            }
            else if (!transform.name.Equals(PlayerPrefs.GetString("ChoosenTrail")))
            {
                selectedPanel.SetActive(false);
            }
        }
    }
    public void swapMeshOrTrail()
    {
        if (isUnlocked == false)
        {
            unlock();
        }
        else if (isUnlocked == true)
        {
            if (transform.GetComponentInParent<PopulateGridLayout>().gridname.Equals("shapes"))
            {

                // Copies the swap object's shared mesh onto theTarget, then saves the choice by
                // swapObject's name.
                theTarget.GetComponent<MeshFilter>().mesh = swapObject.GetComponent<MeshFilter>().sharedMesh;

                PlayerPrefs.SetString("ChoosenShape", swapObject.name);
            }
            else if (transform.GetComponentInParent<PopulateGridLayout>().gridname.Equals("trails"))
            {
                Debug.Log("MATERIAL NAME : " + swapObject.GetComponent<TrailPrefabsScript>().trailPrefabMaterial.name);
                theTarget.GetComponent<TrailRenderer>().sharedMaterial = swapObject.GetComponent<TrailPrefabsScript>().trailPrefabMaterial;
                Debug.Log("Target Name after change : " + theTarget.GetComponent<TrailRenderer>().sharedMaterial.name);
                PlayerPrefs.SetString("ChoosenTrail", swapObject.name);
            }
        }
    }

    public void unlock()
    {
        int maxLevelReached = PlayerPrefs.GetInt("ReachedMaxLevel");
        int totalDiamond = PlayerPrefs.GetInt("TotalDiamond");

        // The combined shortfall is checked first so the message can name both needs. For example,
        // needing 50 diamonds and level 10 with only 20 diamonds at level 5 gives "Diamond and
        // Level".
        if (swapObject.GetComponent<InventoryObjectScript>().requiredDiamond > totalDiamond && swapObject.GetComponent<InventoryObjectScript>().requiredLevel > maxLevelReached)
        {
            GameObject.FindGameObjectWithTag("innerShopMessagePanelTag").GetComponent<MessagePanelScript>().showMessage("Diamond and Level");
        }
        else if (swapObject.GetComponent<InventoryObjectScript>().requiredLevel > maxLevelReached)
        {
            GameObject.FindGameObjectWithTag("innerShopMessagePanelTag").GetComponent<MessagePanelScript>().showMessage("Level");
        }
        else if (swapObject.GetComponent<InventoryObjectScript>().requiredDiamond > totalDiamond)
        {
            GameObject.FindGameObjectWithTag("innerShopMessagePanelTag").GetComponent<MessagePanelScript>().showMessage("Diamond");
        }
        else if (swapObject.GetComponent<InventoryObjectScript>().requiredDiamond <= totalDiamond && swapObject.GetComponent<InventoryObjectScript>().requiredLevel <= maxLevelReached)
        {
            // With 120 diamonds and a price of 50, newTotalDiamond is 70.
            int newTotalDiamond = totalDiamond - swapObject.GetComponent<InventoryObjectScript>().requiredDiamond;
            
            lockedPanel.SetActive(false);
            isUnlocked = true;
            diamondCountIcon.SetActive(false);
            RequiredLevelText.SetActive(false);
            RequiredDiamondText.SetActive(false);
            // The label counts down over time, and TotalDiamond is written only when the coroutine
            // ends.
            StartCoroutine(setNewTotalDiamondCount(newTotalDiamond));

            if (transform.GetComponentInParent<PopulateGridLayout>().gridname.Equals("shapes"))
            {
                // The unlock is recorded under this button's name, while the choice is saved under
                // swapObject's name.
                GameObject.FindGameObjectWithTag("InnerShopPanelTag").GetComponent<InnerShopScript>().SaveUnlockedShapes(transform.name);
                PlayerPrefs.SetString("ChoosenShape", swapObject.name);
            }
            else if (transform.GetComponentInParent<PopulateGridLayout>().gridname.Equals("trails"))
            {
                GameObject.FindGameObjectWithTag("InnerShopPanelTag").GetComponent<InnerShopScript>().SaveUnlockedTrails(transform.name);
                PlayerPrefs.SetString("ChoosenTrail", swapObject.name);
            }
            // This runs after isUnlocked is set, so it applies the entry instead of calling unlock
            // again.
            swapMeshOrTrail();
        }






    }

    IEnumerator setNewTotalDiamondCount(int newAmount)
    {

        int totalDiamond = PlayerPrefs.GetInt("TotalDiamond");

        // This counts down one diamond per 0.05 s and includes newAmount. Going from 100 to 75
        // shows 26 labels over about 1.3 s.
        for (int count = totalDiamond; count >= newAmount; count--)
        {

            GameObject.FindGameObjectWithTag("totalDiamondCountTextTag").GetComponent<TextMeshProUGUI>().text = count.ToString();
            yield return new WaitForSeconds(0.05f);
        }


        PlayerPrefs.SetInt("TotalDiamond", newAmount);

    }
}
