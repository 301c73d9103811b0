/// <summary>
/// The bazooka shot (gun index 5); it moves like Projectile.
/// </summary>
public class Projectilebz : Projectile
{
}
