/*
 * Holds the second player's gun: Start equips allGuns[0], EquipGun replaces the old instance with
 * a new copy parented under weaponHold, and trigger events are forwarded only when a gun exists.
 */
using UnityEngine;

public class GunController1 : MonoBehaviour
{
	public Transform weaponHold;
	public Gun1[] allGuns;
	Gun1 equipedGun;

	public static GunController1 instance;

	private void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		EquipGun (allGuns [0]);
	}

	public void EquipGun(Gun1 gunToEquip)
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
