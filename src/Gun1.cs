/*
 * Fires the second player's weapon with the same cooldown, burst and single-shot rules as Gun. Its
 * spawn range, gun index and shot sound come from Player1 and PlayerShotSFX1. Trigger events come
 * from GunController1, and LateUpdate eases the recoil kick back to the rest position.
 */
using UnityEngine;

public class Gun1 : MonoBehaviour
{
	public static Gun1 instance;

	public enum FireMode
	{
		Auto,
		Burst,
		Single
	}
	
	public FireMode fireMode;
	public Transform[] projectileSpawn;
	public Transform shell;
	public Transform shellEjection;
	Muzzleflash muzzleflash;
	
	public Projectile projectile;
	public Projectilebz projectilebz;
	
	public float muzzleVelocity = 35.0f;
	public int burstCount;
	int shotsRemaingInBurst;
	float nextShotTime;
	
	public AudioClip shootAudio;
	
	bool triggerReleasedSinceLastShot = true;
	
	Vector3 recolSmoothDampVelocity;
	float recoilangle;
	float recoilRotSmoothDampVelocity;

	private void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		muzzleflash = GetComponent<Muzzleflash> ();
		
		shotsRemaingInBurst = burstCount;
	}
	
	void Shoot()
	{
		// spawn bullet and handle reloading  
		if (Time.time > nextShotTime) {
			
			// Burst counts shots down per hold until release refills them; Single blocks until the
			// trigger is released.
			if (fireMode == FireMode.Burst) {
				if(shotsRemaingInBurst == 0)
				{
					return;
				}
				shotsRemaingInBurst--;
			} else if (fireMode == FireMode.Single) {
				if(!triggerReleasedSinceLastShot)
				{
					return;
				}
			}
			
			//Start and end point of projectiles.
			for(int i = Player1.instance.bulletspawnstart; i < Player1.instance.bulletspawnend; i++)
			{
				// The delay is taken from GameUI.shotspeed at Player1's gunindex, e.g. index 0
				// gives 0.15 s between shots.
				nextShotTime = Time.time + GameUI.instance.shotspeed [Player1.instance.gunindex];
				
				// Index 5 fires the Projectilebz type.
				if (Player1.instance.gunindex == 5) {
					Projectilebz newProjectile = Instantiate (projectilebz, projectileSpawn [i].position, projectileSpawn [i].rotation);
					newProjectile.SetSpeed (muzzleVelocity);
				} else {
					Projectile newProjectile = Instantiate (projectile, projectileSpawn [i].position, projectileSpawn [i].rotation);
					newProjectile.SetSpeed (muzzleVelocity);
				}
			}
			
			Instantiate (shell, shellEjection.position, shellEjection.rotation);
			PlayerShotSFX1.instance.SFX_shoot (Player1.instance.gunindex);
			muzzleflash.Acivate ();
			
			// Recoil kick; LateUpdate damps the local position back to zero.
			transform.localPosition -= Vector3.forward * 0.2f;
		}
	}
	
	public void OnTriggerHold()
	{
		Shoot ();
		// Cleared only after Shoot, so a Single-mode gun fires on the first hold.
		triggerReleasedSinceLastShot = false;
	}
	
	public void OnTriggerRelease()
	{
		triggerReleasedSinceLastShot = true;
		shotsRemaingInBurst = burstCount;
	}
	
	void LateUpdate()
	{
		transform.localPosition = Vector3.SmoothDamp (transform.localPosition, Vector3.zero, ref recolSmoothDampVelocity, 0.1f);
		recoilangle = Mathf.SmoothDamp (recoilangle, 0, ref recoilRotSmoothDampVelocity, 0.1f);
	}
}
