using UnityEngine;

/// <summary>
/// Purpose: This class is used to maintain the Role functions of bullet fired by Baseball turret
/// </summary>
public class BaseballBullet : Bullets
{
    #region(Monobehavior)

    /// <summary>
    /// this function is called on every frame
    /// </summary>
    void Update()
    {
        // If the target is gone before impact, the bullet removes itself.
        if (target == null)
        {
            Destroy(gameObject);
            return;
        }

        Vector3 dir = target.position - transform.position;
        float distanceThisFrame = speed * Time.deltaTime;

        // If this frame's step would reach or pass the target, it hits now instead of
        // overshooting. At speed 70 and a 0.02 s frame, the step is 1.4, so anything within 1.4 is
        // hit.
        if (dir.magnitude <= distanceThisFrame)
        {
            HitTarget();
            return;
        }

        transform.Translate(dir.normalized * distanceThisFrame, Space.World);
        transform.LookAt(target);
    }

    /// <summary>
    /// This function is called when Bullte hits the enemy
    /// </summary>
    void HitTarget()
    {
        // The impact effect is spawned where the bullet is and is removed after 5 seconds.
        GameObject effectIns = Instantiate(impactEffect, transform.position, transform.rotation);
        Destroy(effectIns, 5f);
        Damage(target);
        Destroy(gameObject);
    }

    #endregion

    #region(Utility Functions)
    void Damage(Transform enemy)
    {
        Enemy e = enemy.GetComponent<Enemy>();

        // A target without an Enemy takes no damage, but the bullet is still destroyed.
        if(e != null)
        {
            e.TakeDamage(localDamage,Globals.KilledBy.Tower);
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
    }
    #endregion
}
