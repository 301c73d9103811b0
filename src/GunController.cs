/*
 * Holds player one's current gun: Start equips allGuns[0], EquipGun destroys the previous instance
 * before parenting a new copy under weaponHold, and trigger calls pass through only while a gun is
 * equipped.
 */
using UnityEngine;

public class GunController : MonoBehaviour
{
	public Transform weaponHold;
	public Gun[] allGuns;
	Gun equipedGun;

	public static GunController instance;

	private void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		EquipGun (allGuns [0]);
	}

	public void EquipGun(Gun gunToEquip)
	{
		if (equipedGun != null) {
			Destroy (equipedGun.gameObject);
		}

		equipedGun = Instantiate (gunToEquip, weaponHold.position, weaponHold.rotation);
		equipedGun.transform.parent = weaponHold;
	}

	public void OnTriggerHold()
	{
		if (equipedGun != null) {
			equipedGun.OnTriggerHold();
		}
	}
	
	public void OnTriggerRelease()
	{
		if (equipedGun != null) {
			equipedGun.OnTriggerRelease();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
