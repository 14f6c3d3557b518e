using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Purpose: Shows the player's gems
/// </summary>
public class GemsHandler : MonoBehaviour
{
    public Text gemInfo;

    public void UpdateGemsInfo()
    {
        gemInfo.text = Globals.profileDetails.Gems + "";
    }
}
