using UnityEngine;

namespace TowerDefense.Towers
{
    /// <summary>
    /// A cell of the build grid; its first child is its highlight.
    /// </summary>
    public class PlacementTile : MonoBehaviour
    {
    }
}
