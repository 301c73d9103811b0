using UnityEngine;

/// <summary>
/// Tip of the second player's shots: Projectile_head with the players swapped, so it hits the first
/// player.
/// </summary>
public class Projectile_head1 : MonoBehaviour
{

	public float particletime;
	public GameObject Bullet;
	public GameObject ParticleEffect_player;
	public GameObject ParticleEffect_enemy;
    public GameObject ParticleEffect_enemy1;
	public GameObject ParticleEffect_obs;
	public GameObject Cameraobj;

	// Use this for initialization
	void Start()
	{

		Cameraobj = GameObject.FindGameObjectWithTag("MainCamera");
	}

	// Update is called once per frame
	void Update()
	{

	}


	public void Acivate(GameObject obj)
	{
		obj.SetActive(true);
		Destroy(Bullet, particletime);
		Destroy(gameObject, particletime);
	}
	public void Deactivate(GameObject obj)
	{
		obj.SetActive(false);
	}

	void OnCollisionEnter(Collision other)
	{
		// Hits the first player only when the other player is still alive and the game is not in
		// is2play mode; damage uses the other player's current gun power.
		if (other.transform.tag == "Player" && Player1.instance.isOver == false && GameUI.instance.is2play == false)
		{

			Destroy(Bullet);
			Destroy(gameObject);

			Debug.Log("Enemy");
			other.gameObject.GetComponent<Player>().Damage(GameUI.instance.shotpower[Player1.instance.gunindex]);

			iTween.ShakePosition(other.gameObject,
				iTween.Hash("x", 0.2f, "z", 0.2f, "time", 0.3f));

			// An empty HP bar ends the match with the first player losing, and plays the player
			// particle effect.
			if (Player.instance.PlayerHPImg.fillAmount <= 0f)
			{
				other.gameObject.SetActive(false);
				Player1.instance.isOver = true;
				Player.instance.isOver = true;
				GameUI.instance.isStart = false;
				GameUI.instance.Lose_Player();

				Destroy(Instantiate(ParticleEffect_player, transform.position, Quaternion.Euler(
					transform.eulerAngles.x,
					transform.eulerAngles.y,
					transform.eulerAngles.z)), 2f);
			}


		}
		// On a wall only the Bullet is removed, after particletime; this tip object remains.
		if (other.transform.tag == "Wall")
		{
			Destroy(Bullet, particletime);
		}
		if (other.transform.tag == "Enemy")
		{
			other.gameObject.GetComponent<Enemy>().Damage(0.3f);
			Destroy(Instantiate(ParticleEffect_enemy, transform.position, Quaternion.Euler(
			-other.gameObject.transform.eulerAngles.x,
			transform.eulerAngles.y,
			-other.gameObject.transform.eulerAngles.z)), 2f);

			Destroy(Bullet);
			Destroy(gameObject);

		}
        if (other.transform.tag == "Enemy1")
        {
            other.gameObject.GetComponent<Enemy1>().Damage(0.3f);
            Destroy(Instantiate(ParticleEffect_enemy1, transform.position, Quaternion.Euler(
            -other.gameObject.transform.eulerAngles.x,
            transform.eulerAngles.y,
            -other.gameObject.transform.eulerAngles.z)), 2f);

            Destroy(Bullet);
            Destroy(gameObject);

        }
		 if (other.transform.tag == "Obs" || other.transform.tag == "Ground")
		{

			// Gun index 5 is the bazooka, whose obstacle hits shake the camera.
			if (other.transform.tag == "Obs" && Player1.instance.gunindex == 5)
			{
				iTween.ShakePosition(Cameraobj,
				iTween.Hash("x", 0.1f, "y", 0.3f, "time", 0.5f));
			}

			if (GetComponentInParent<Projectilestorm>() != null)
			{
				SoundCtrl.instance.SFX_Storm();
			}
			Destroy(Instantiate(ParticleEffect_obs, transform.position, Quaternion.Euler(
				transform.eulerAngles.x,
				transform.eulerAngles.y,
				transform.eulerAngles.z)), 2f);

			Destroy(Bullet);
			Destroy(gameObject);

		}


	}
}
