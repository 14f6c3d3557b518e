using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Purpose: Shows a message to the player on its panel
/// </summary>
public class MessageHandler : MonoBehaviour
{
    public Text messageText;
    public GameObject messagePanel;

    public void UpdateMessage(string message, bool show)
    {
        messageText.text = message;
        messagePanel.SetActive(show);
    }
}
