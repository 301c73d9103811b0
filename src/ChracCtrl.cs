/*
 * Turns a button press into one upward impulse on the Rigidbody and swaps the normal model for a
 * flat one when an object tagged PLAYER_1 hits it.
 */
using UnityEngine;

public class ChracCtrl : MonoBehaviour
{
    Rigidbody rig;
    bool isJumping = false;
    public GameObject CharacObj;
    public GameObject FlatCharacObj;
    public float jumpPower = 25f;
    void Awake()
    {
        rig = GetComponent<Rigidbody>();
    }
    // Start is called before the first frame update
    void Start()
    {

    }
    public void CharacJumpBtn()
    {
        // Only sets a flag; FixedUpdate applies the force during the physics step, and Jump clears
        // the flag so each press gives one impulse.
        isJumping = true;
    }
    public void Jump()
    {
        if (isJumping == false)
        {
            return;
        }
        rig.AddForce(Vector3.up * jumpPower, ForceMode.Impulse);
        isJumping = false;
    }
    void FixedUpdate()
    {
        Jump();

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnCollisionEnter(Collision coll)
    {
        if(coll.gameObject.tag == "PLAYER_1")
        {
            Debug.Log("COLL");
            CharacObj.SetActive(false);
            FlatCharacObj.SetActive(true);
        }
    }
}
