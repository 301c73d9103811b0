using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the six spawn points that GameUI spawns enemies around, and while a game runs spawns a
/// pickup near a random one every spawntime seconds: mostly an Item, now and then a Bigitem or a
/// Heart. A pickup that nobody collects is gone after lifetime seconds.
/// </summary>
public class StarSpawnCtrl : MonoBehaviour
{
	public GameObject[] SpawnPoint;
	public GameObject ItemPref;
	public GameObject BigitemPref;
	public GameObject HeartPref;
	public float spawntime = 2f;
	public float lifetime = 10f;

	public static StarSpawnCtrl instance;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		StartCoroutine(SpawnStarIE());
	}

	IEnumerator SpawnStarIE()
	{
		while (true)
		{
			yield return new WaitForSeconds(spawntime);

			if (GameUI.instance.isStart)
			{
				Vector3 pos = SpawnPoint[Random.Range(0, SpawnPoint.Length)].transform.position;
				pos += new Vector3(Random.Range(-2f, 2f), 0, Random.Range(-2f, 2f));

				// One in ten is a storm item and one in ten a heart.
				int rnd = Random.Range(0, 10);
				GameObject pref = rnd == 0 ? BigitemPref : rnd == 1 ? HeartPref : ItemPref;

				Destroy(Instantiate(pref, pos, Quaternion.identity), lifetime);
			}
		}
	}
}
