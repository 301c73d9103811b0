using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A minion of Item_GetMinion. Each body part trails the part ahead of it in the player's
/// bodyParts (the player itself for the first), easing over overTime, and fires its projectile
/// forward every minionShotSpeed seconds of its player while a game runs.
/// </summary>
public class SnakeBody : MonoBehaviour
{
    public float overTime = 0.3f;

    public Transform projectileSpawn;
    public Projectile projectile;
    public float muzzleVelocity = 35.0f;

    Vector3 followVelocity;
    float nextShotTime;

    protected virtual List<Transform> BodyParts { get { return Player.instance.bodyParts; } }
    protected virtual Transform Head { get { return Player.instance.transform; } }
    protected virtual float ShotSpeed { get { return Player.instance.minionShotSpeed; } }

    void Start()
    {
        nextShotTime = Time.time + ShotSpeed;
    }

    void FixedUpdate()
    {
        int index = BodyParts.IndexOf(transform);
        Transform ahead = index > 0 ? BodyParts[index - 1] : Head;

        transform.position = Vector3.SmoothDamp(transform.position, ahead.position, ref followVelocity, overTime);
        transform.rotation = ahead.rotation;
    }

    void Update()
    {
        if (GameUI.instance.isStart && Time.time > nextShotTime)
        {
            nextShotTime = Time.time + ShotSpeed;

            Projectile newProjectile = Instantiate(projectile, projectileSpawn.position, projectileSpawn.rotation);
            newProjectile.SetSpeed(muzzleVelocity);
        }
    }
}
