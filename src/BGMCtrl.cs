/*
 * Plays the first clip as background music at scene start unless the saved MUSIC setting is off;
 * the static instance lets other code stop or restart it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGMCtrl : MonoBehaviour {

	public AudioSource sfx;
	public AudioClip[] ad;
    
    public static BGMCtrl instance;
	
	// Use this for initialization
	void Awake () {
        instance = this;
	}
	void Start () {

		PlayBGM();
	}
	
	
	
	public void PlayBGM () {
        sfx.clip = ad[0];

        // A missing MUSIC key counts as 1, so music plays by default.
        if (EncryptedPlayerPrefs.GetInt("MUSIC", 1) == 1)
        {
            sfx.Play();
        }
	}
	
    public void StopBGM()
    {
        sfx.Stop();
    }

	// Update is called once per frame
	void Update () {
	}
}
