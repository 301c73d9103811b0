using UnityEngine;

/// <summary>
/// Follows the "Player1HP"-tagged object; Start throws if that tag is absent.
/// </summary>
public class PlayerHP1 : MonoBehaviour
{
	public GameObject Player;

	// Use this for initialization
	void Start()
	{
		Player = GameObject.FindGameObjectWithTag("Player1HP").gameObject;
	}

	// Update is called once per frame
	void Update()
	{
		if(Player != null)
		{
			gameObject.transform.position = Player.transform.position;

		}
	}
}
