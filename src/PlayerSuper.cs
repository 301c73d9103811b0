using UnityEngine;

/// <summary>
/// Follows the "Effect"-tagged object if one exists at Start; otherwise it stays put.
/// </summary>
public class PlayerSuper : MonoBehaviour
{
	public GameObject Player;

	// Use this for initialization
	void Start()
	{
		if(GameObject.FindGameObjectWithTag("Effect") != null)
		{
			Player = GameObject.FindGameObjectWithTag("Effect").gameObject;

		}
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
