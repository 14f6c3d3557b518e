using UnityEngine;
using Models;

/// <summary>
/// Purpose: Parent class for different type of turret bullts and their behavior
/// </summary>
public class Bullets : MonoBehaviour
{
    #region(Creating objects)

    /// <summary>
    /// target and localDamage are set only by Seek. Without Seek, target stays null, and the Update
    /// methods shown destroy the bullet on its first frame.
    /// </summary>
    protected Transform target;
    protected float localDamage;
    public GameObject impactEffect;

    public float speed = 70f;

    #endregion

    #region(Utility Functions)

    /// <summary>
    /// This function is used to Track the enemy
    /// </summary>
    /// <param name="_target">enemy object to track</param>
    /// <param name="damageValue">Value of demage by turret</param>
    public void Seek(Transform _target, float damageValue)
    {
        // Call this right after spawning, before the bullet's first Update.
        target = _target;
        localDamage = damageValue;
    }

    /// <summary>
    /// This function is used to Debug
    /// </summary>

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
    }
    #endregion
}
