using UnityEngine;

/// <summary>
/// Purpose: An enemy that walks to its goal, takes damage from towers and vehicles and can be held still
/// </summary>
public class Enemy : MonoBehaviour
{
    public Transform goal;
    public float speed = 5f;
    public float health = 100f;
    private float stoppedUntil;

    void Update()
    {
        if (goal == null || Time.time < stoppedUntil)
        {
            return;
        }
        Vector3 dir = goal.position - transform.position;
        float distanceThisFrame = speed * Time.deltaTime;
        transform.Translate(dir.magnitude <= distanceThisFrame ? dir : dir.normalized * distanceThisFrame, Space.World);
    }

    /// <summary>
    /// Lowers the health; at zero the kill is counted for the killer and the enemy is removed
    /// </summary>
    public void TakeDamage(float amount, Globals.KilledBy killedBy)
    {
        health -= amount;
        if (health > 0)
        {
            return;
        }
        if (killedBy == Globals.KilledBy.Tower)
        {
            Globals.towerKills++;
        }
        else
        {
            Globals.vehicleKills++;
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Holds the enemy still for the given seconds
    /// </summary>
    public void StopMovemnt(float duration)
    {
        stoppedUntil = Time.time + duration;
    }
}
