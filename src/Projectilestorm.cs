/// <summary>
/// A falling shot of a storm; it moves like Projectile, and Projectile_head finds it in its
/// parents to play the storm sound.
/// </summary>
public class Projectilestorm : Projectile
{
}
