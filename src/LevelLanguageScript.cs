/*
 * Replaces six pause and result labels with Turkish text when the system language is Turkish;
 * otherwise the labels keep their existing text.
 */
using TMPro;
using UnityEngine;

public class LevelLanguageScript : MonoBehaviour
{

	public TextMeshProUGUI pausedTMP, keepGoingTMP, collectedTMP, x2TMP, x3TMP, totalTMP;
	void Start()
	{
		if (Application.systemLanguage == SystemLanguage.Turkish)
		{
			pausedTMP.text = "OYUN DURAKLATILDI";
			keepGoingTMP.text = "Seviyeye Devam Et !";
			collectedTMP.text = "Toplanan Elmas :";
			x2TMP.text = "2x Kombo :";
			x3TMP.text = "3x Kombo :";
			totalTMP.text = "Toplam :";
		}

	}

	void Update()
	{

	}
}
