using UnityEngine;

namespace TowerDefense.Towers
{
    /// <summary>
    /// A tower that can be built
    /// </summary>
    public class Tower : MonoBehaviour
    {
        public string towerName;
    }
}
