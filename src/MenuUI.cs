using UnityEngine;

/// <summary>
/// Purpose: The menu's panels
/// </summary>
public class MenuUI : MonoBehaviour
{
    public GameObject playPanel;

    public void LoginSucessGoogle()
    {
        playPanel.SetActive(true);
    }
}
