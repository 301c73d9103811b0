using UnityEngine;

/// <summary>
/// Follows the "Effect1"-tagged object; unlike PlayerSuper it has no null checks, so it throws
/// without one.
/// </summary>
public class PlayerSuper1 : MonoBehaviour
{
    public GameObject Player;

    // Use this for initialization
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Effect1").gameObject;
    }

    // Update is called once per frame
    void Update()
    {

        gameObject.transform.position = Player.transform.position;
    }
}
