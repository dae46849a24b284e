/*
 * Shows a localized message telling the player why a shop item can't be taken. Start switches to
 * Turkish strings when the system language is Turkish, and showMessage picks the text by type and
 * brings the panel to the front.
 */
using UnityEngine;
using TMPro;

public class MessagePanelScript : MonoBehaviour
{

    private string diamondText = "You need more diamond to get this item.";
    private string levelText = "You need to reach more level to get this item.";

    private string diamondAndLevelText = "You need to reach more level and diamond to get this item.";
    public TextMeshProUGUI messageTMP;

    
    void Start()
    {
        if (Application.systemLanguage == SystemLanguage.Turkish){
            diamondText = "Alabilmek icin daha fazla elmas gerekiyor.";
            levelText = "Alabilmek icin daha fazla seviye gerekiyor.";
            diamondAndLevelText = "Alabilmek icin daha fazla elmas ve seviye gerekiyor.";
        }
    }

    /// <summary>
    /// messageType must match "Diamond", "Level" or "Diamond and Level" exactly; any other value
    /// keeps the previous text but still brings the panel forward.
    /// </summary>
    public void showMessage(string messageType){
        if (messageType.Equals("Diamond")){
            messageTMP.text = diamondText;
        }else if(messageType.Equals("Level")){
            messageTMP.text = levelText;
        }else if (messageType.Equals("Diamond and Level")){
            messageTMP.text = diamondAndLevelText;
        }
        // Being the last sibling makes the panel draw on top of its siblings in the canvas.
        transform.SetAsLastSibling();
    }
}
