using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the gun's flash object each time the gun fires and hides it again after flashTime.
/// </summary>
public class Muzzleflash : MonoBehaviour
{
	public GameObject flashHolder;
	public float flashTime = 0.05f;

	void Start ()
	{
		Deactivate ();
	}

	public void Acivate ()
	{
		flashHolder.SetActive (true);

		StartCoroutine (DeactivateIE ());
	}

	IEnumerator DeactivateIE ()
	{
		yield return new WaitForSeconds (flashTime);

		Deactivate ();
	}

	void Deactivate ()
	{
		flashHolder.SetActive (false);
	}
}
