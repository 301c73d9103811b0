using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Player1's minion: a SnakeBody that follows and times its shots by Player1.
/// </summary>
public class SnakeBody1 : SnakeBody
{
    protected override List<Transform> BodyParts { get { return Player1.instance.bodyParts; } }
    protected override Transform Head { get { return Player1.instance.transform; } }
    protected override float ShotSpeed { get { return Player1.instance.minionShotSpeed; } }
}
