using UnityEngine;

/// <summary>
/// Purpose: This class is used to maintain the Role functions of bullet fired by GumTurret
/// </summary>
public class ChewingGumTowerBullet : Bullets
{
    #region(Monobehavior)


    /// <summary>
    /// This function is called on every frame, that performs the tracking and movement
    /// </summary>
    void Update()
    {
        // Same rule as the other bullets: with no target left, the gum removes itself.
        if (target == null)
        {
            Destroy(gameObject);
            return;
        }

        // The movement and hit step match BaseballBullet. Only the effect on impact differs.
        Vector3 dir = target.position - transform.position;
        float distanceThisFrame = speed * Time.deltaTime;

        if (dir.magnitude <= distanceThisFrame)
        {
            HitTarget();
            return;
        }

        transform.Translate(dir.normalized * distanceThisFrame, Space.World);
        transform.LookAt(target);
    }

    /// <summary>
    /// This function is envoked when Target is hit by gum, spawns the impact effect and stops the enemy
    /// </summary>
    void HitTarget()
    {
        // Unlike the baseball bullet, the impact effect spawns at the target's position and
        // rotation. It is removed after 5 seconds.
        GameObject effectIns = Instantiate(impactEffect, target.position, target.transform.rotation);
        Destroy(effectIns, 5f);
        Debug.Log("Gum Reached");
        // The gum deals no damage. The value given to Seek is passed to StopMovemnt as the stop
        // duration, so Seek(t, 2) passes 2.
        StopEnemy(target, localDamage);
        Destroy(gameObject);
    }

    #endregion

    #region(Utilitu)

    /// <summary>
    /// This function is used to stop the enemy on hit
    /// </summary>
    /// <param name="enemy">enemy object that was hit</param>
    /// <param name="stopDuration">duration the enemy stays stopped</param>
    void StopEnemy(Transform enemy, float stopDuration)
    {
        Enemy enemyComponent = enemy.GetComponent<Enemy>();
        // Targets without an Enemy component are not stopped, but the gum is still destroyed.
        if (enemyComponent != null)
        {
            stopAlien(enemyComponent, stopDuration);
        }
    }

    void stopAlien(Enemy enemy, float stopDuration)
    {
        enemy.StopMovemnt(stopDuration);
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
    }

    #endregion
}
