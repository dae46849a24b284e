/*
 * Fills a shop grid with one choicePrefab button per prefab in the Resources folder chosen by
 * gridname ("shapes", "trails" or "boosts"). Shape and trail buttons get a name, diamond price,
 * level label, swap prefab and picture, and are kept in mList. Half a second later,
 * setInventoryList hands that list to the InnerShopScript on the object tagged InnerShopPanelTag
 * to mark unlocked and selected entries. Boost buttons only copy a price and a boost count. The
 * prefab arrays are static, so all grids share them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PopulateGridLayout : MonoBehaviour
{

    public string gridname;
    public GameObject choicePrefab;
    
    /// <summary>
    /// Only shape and trail buttons are added; boost buttons are not kept here.
    /// </summary>
    List<GameObject> mList = new List<GameObject>();

    /// <summary>
    /// Static, so each grid's Start overwrites it. PopulateGrid runs right after in the same Start,
    /// so it reads the set just chosen.
    /// </summary>
    public static GameObject[] ObjectPrefabsList;
    public static GameObject[] ShapePrefabList;
    public static GameObject[] TrailPrefabsList;
    public static GameObject[] BoostPrefabsList;

    void Start(){
        // Every grid loads all three folders, whatever its gridname.
        ShapePrefabList = Resources.LoadAll<GameObject>("ShapePrefabs");
        TrailPrefabsList = Resources.LoadAll<GameObject>("TrailPrefabs");
        BoostPrefabsList = Resources.LoadAll<GameObject>("BoostPrefabs");

        if (gridname.Equals("shapes")){
            ObjectPrefabsList = ShapePrefabList;
        }else if (gridname.Equals("trails")){
            ObjectPrefabsList = TrailPrefabsList;
        }else if (gridname.Equals("boosts")){
            ObjectPrefabsList = BoostPrefabsList;
        }
        
        PopulateGrid();
        StartCoroutine(setInventoryList());
    }

    void PopulateGrid(){

        if(gridname.Equals("shapes")){
            for(int i = 0 ; i < ObjectPrefabsList.Length; i++) {
                GameObject choiceObject = Instantiate(choicePrefab, transform);
                choiceObject.transform.name = ObjectPrefabsList[i].name;
                // choicePrefab needs at least two TextMeshProUGUI children: the first gets the
                // price and the second the level, for example "Lv. 5 ".
                choiceObject.GetComponentsInChildren<TextMeshProUGUI>()[0].text = ObjectPrefabsList[i].GetComponent<InventoryObjectScript>().requiredDiamond.ToString();
                choiceObject.GetComponentsInChildren<TextMeshProUGUI>()[1].text = "Lv. " + ObjectPrefabsList[i].GetComponent<InventoryObjectScript>().requiredLevel.ToString() + " ";
                choiceObject.GetComponent<ChoiceButtonScript>().swapObject = ObjectPrefabsList[i];
                // Shapes take their picture from a RawImage on the prefab; trails take it from
                // TrailPrefabsScript.trailPrefabImage instead.
                choiceObject.GetComponentInChildren<RawImage>().texture = ObjectPrefabsList[i].GetComponent<RawImage>().texture;
                mList.Add(choiceObject);
            }
        }
        else if ((gridname.Equals("trails"))){
            for(int i = 0 ; i < ObjectPrefabsList.Length; i++) {
                GameObject choiceObject = Instantiate(choicePrefab, transform);
                choiceObject.transform.name = ObjectPrefabsList[i].name;
                choiceObject.GetComponentsInChildren<TextMeshProUGUI>()[0].text = ObjectPrefabsList[i].GetComponent<InventoryObjectScript>().requiredDiamond.ToString();
                choiceObject.GetComponentsInChildren<TextMeshProUGUI>()[1].text = "Lv. " + ObjectPrefabsList[i].GetComponent<InventoryObjectScript>().requiredLevel.ToString() + " ";
                choiceObject.GetComponent<ChoiceButtonScript>().swapObject = ObjectPrefabsList[i];
                choiceObject.GetComponentInChildren<RawImage>().texture = ObjectPrefabsList[i].GetComponent<TrailPrefabsScript>().trailPrefabImage.texture;
                mList.Add(choiceObject);
            }

        }else if (gridname.Equals("boosts")){
            for(int i = 0 ; i < ObjectPrefabsList.Length; i++) {
                GameObject choiceObject = Instantiate(choicePrefab, transform);
                // Boost buttons are neither renamed nor added to mList, so setInventoryList has
                // nothing to check for them.
                choiceObject.GetComponent<BuyBoostButtonScript>().requiredDiamond = ObjectPrefabsList[i].GetComponent<SlowerBoostPrefabScript>().requiredDiamond;
                choiceObject.GetComponent<BuyBoostButtonScript>().givingSlowMotionBoostCount = ObjectPrefabsList[i].GetComponent<SlowerBoostPrefabScript>().givingSlowMotionBoostCount;
            }
        }
    }

    IEnumerator setInventoryList(){
        // After the half-second wait, every grid's Start has run before InnerShopScript checks the
        // lists.
        yield return new WaitForSeconds(.5f);
        if (gridname.Equals("shapes")){
            // Unlock state is applied first, then the selected entry.
            GameObject.FindGameObjectWithTag("InnerShopPanelTag").GetComponent<InnerShopScript>().CheckIsObjectUnlocked(mList);
            GameObject.FindGameObjectWithTag("InnerShopPanelTag").GetComponent<InnerShopScript>().checkSelectedObject(mList);
        }else if (gridname.Equals("trails")){
            GameObject.FindGameObjectWithTag("InnerShopPanelTag").GetComponent<InnerShopScript>().CheckIsTrailUnlocked(mList);
            GameObject.FindGameObjectWithTag("InnerShopPanelTag").GetComponent<InnerShopScript>().checkSelectedTrail(mList);
        }
        
    }
}
