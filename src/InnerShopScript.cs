/*
 * Shows the saved diamond total on start and manages which shop items are unlocked and which one
 * is equipped, for both shapes and trails. Unlocks are kept in PlayerPrefs as one comma-joined
 * string of item names per category, and a save only appends to it. The check methods take the
 * list of item button objects and match each object's name against the stored names. They set the
 * ChoiceButtonScript flags and show or hide the price and level indicators. The selection methods
 * mark the item whose name equals the stored choice and apply its mesh or trail material to
 * mGameObject.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using TMPro;

public class InnerShopScript : MonoBehaviour {

	List<string> unlockedShapesList;
	List<string> unlockedTrailsList;
	public GameObject mGameObject;

	void Start() {

		// Requires an object with this tag that carries a TextMeshProUGUI; when the key is
		// missing, GetInt returns 0 and the label shows "0".
		GameObject totalDiamondCountText = GameObject.FindGameObjectWithTag("totalDiamondCountTextTag");
		totalDiamondCountText.GetComponent<TextMeshProUGUI>().text = (PlayerPrefs.GetInt("TotalDiamond")).ToString();

	}

	public void SaveUnlockedShapes(string mName) {

		// Appends with a leading comma, so starting from an empty key two saves give
		// ",Cube,Sphere"; saving a name twice stores it twice, which Contains still treats as one
		// unlock.
		PlayerPrefs.SetString("UnlockedShapes", PlayerPrefs.GetString("UnlockedShapes") + "," + mName);
		Debug.Log("UnlockedShapes  :" + PlayerPrefs.GetString("UnlockedShapes"));
	}

	public void CheckIsObjectUnlocked(List<GameObject> inventoryItemList) {

		// Split on the leading comma yields an empty first entry, so only exact, case-sensitive
		// name matches unlock a button.
		unlockedShapesList = PlayerPrefs.GetString("UnlockedShapes").Split(',').ToList();

		for (int i = 0; i < inventoryItemList.Count; i++) {

			// Each button is set both ways, so a button that no longer matches is locked again and
			// its price and level indicators reappear.
			if (unlockedShapesList.Contains(inventoryItemList[i].name)) {

				inventoryItemList[i].GetComponent<ChoiceButtonScript>().isUnlocked = true;
				inventoryItemList[i].GetComponent<ChoiceButtonScript>().diamondCountIcon.SetActive(false);
				inventoryItemList[i].GetComponent<ChoiceButtonScript>().RequiredLevelText.SetActive(false);
				inventoryItemList[i].GetComponent<ChoiceButtonScript>().RequiredDiamondText.SetActive(false);


			}

			else if (!unlockedShapesList.Contains(inventoryItemList[i].name)) {
				inventoryItemList[i].GetComponent<ChoiceButtonScript>().isUnlocked = false;
				inventoryItemList[i].GetComponent<ChoiceButtonScript>().diamondCountIcon.SetActive(true);
				inventoryItemList[i].GetComponent<ChoiceButtonScript>().RequiredLevelText.SetActive(true);
				inventoryItemList[i].GetComponent<ChoiceButtonScript>().RequiredDiamondText.SetActive(true);
			}
		}

	}

	public void checkSelectedObject(List<GameObject> inventoryItemList) {

		string equipedShape = PlayerPrefs.GetString("ChoosenShape");

		for (int i = 0; i < inventoryItemList.Count; i++) {

			// If several buttons share the equipped name, each is marked selected and the last
			// one's mesh ends up on mGameObject.
			if (equipedShape.Equals(inventoryItemList[i].name)) {
				inventoryItemList[i].GetComponent<ChoiceButtonScript>().isSelected = true;
				// Copies the swapObject's sharedMesh onto mGameObject's MeshFilter, so the
				// previewed object changes shape to the equipped item.
				mGameObject.GetComponent<MeshFilter>().mesh = inventoryItemList[i].GetComponent<ChoiceButtonScript>().swapObject.GetComponent<MeshFilter>().sharedMesh;

			}

			else if (!equipedShape.Equals(inventoryItemList[i].name)) {
				inventoryItemList[i].GetComponent<ChoiceButtonScript>().isSelected = false;
			}
		}

	}

	public void SaveUnlockedTrails(string trailName) {
		PlayerPrefs.SetString("UnlockedTrails", PlayerPrefs.GetString("UnlockedTrails") + "," + trailName);
		Debug.Log("UnlockedTrails  :" + PlayerPrefs.GetString("UnlockedTrails"));
	}

	public void CheckIsTrailUnlocked(List<GameObject> inventoryItemList) {

		// Same matching as the shape check, but against the separate UnlockedTrails key.
		unlockedTrailsList = PlayerPrefs.GetString("UnlockedTrails").Split(',').ToList();

		for (int i = 0; i < inventoryItemList.Count; i++) {

			if (unlockedTrailsList.Contains(inventoryItemList[i].name)) {

				inventoryItemList[i].GetComponent<ChoiceButtonScript>().isUnlocked = true;
				inventoryItemList[i].GetComponent<ChoiceButtonScript>().diamondCountIcon.SetActive(false);
				inventoryItemList[i].GetComponent<ChoiceButtonScript>().RequiredLevelText.SetActive(false);
				inventoryItemList[i].GetComponent<ChoiceButtonScript>().RequiredDiamondText.SetActive(false);
			}

			else if (!unlockedTrailsList.Contains(inventoryItemList[i].name)) {
				inventoryItemList[i].GetComponent<ChoiceButtonScript>().isUnlocked = false;
				inventoryItemList[i].GetComponent<ChoiceButtonScript>().diamondCountIcon.SetActive(true);
				inventoryItemList[i].GetComponent<ChoiceButtonScript>().RequiredLevelText.SetActive(true);
				inventoryItemList[i].GetComponent<ChoiceButtonScript>().RequiredDiamondText.SetActive(true);
			}
		}
	}

	public void checkSelectedTrail(List<GameObject> inventoryItemList) {

		string equipedTrail = PlayerPrefs.GetString("ChoosenTrail");

		for (int i = 0; i < inventoryItemList.Count; i++) {

			if (equipedTrail.Equals(inventoryItemList[i].name)) {
				inventoryItemList[i].GetComponent<ChoiceButtonScript>().isSelected = true;
				// The trail's material comes from a TrailPrefabsScript on the swapObject rather
				// than from a mesh.
				mGameObject.GetComponent<TrailRenderer>().sharedMaterial = inventoryItemList[i].GetComponent<ChoiceButtonScript>().swapObject.GetComponent<TrailPrefabsScript>().trailPrefabMaterial;


			}

			else if (!equipedTrail.Equals(inventoryItemList[i].name)) {
				inventoryItemList[i].GetComponent<ChoiceButtonScript>().isSelected = false;
			}
		}
	}
}
