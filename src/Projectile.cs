using UnityEngine;

/// <summary>
/// Moves along its local up axis every physics step at speed units per second.
/// </summary>
public class Projectile : MonoBehaviour
{
    public float speed = 10;

    public void SetSpeed(float newSpeed)
    {
        speed = newSpeed;
    }
    // Use this for initialization
    void Start()
    {

    }
    void FixedUpdate()
    {
        transform.Translate(Vector3.up * Time.deltaTime * speed);
    }
    // Update is called once per frame
    void Update()
    {
    }
}
