using UnityEngine;

/// <summary>
/// Keeps this object on the "PlayerHP"-tagged object each frame; Start throws if none exists.
/// </summary>
public class PlayerHP : MonoBehaviour
{
    public GameObject Player;

    // Use this for initialization
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("PlayerHP").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (Player != null)
        {
            gameObject.transform.position = Player.transform.position;

        }
    }
}
