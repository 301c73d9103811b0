using UnityEngine;

/// <summary>
/// Same as PlayerShotSFX, as a separate singleton so each player has its own audio source.
/// </summary>
public class PlayerShotSFX1 : MonoBehaviour
{
    public AudioSource sfx;
    public AudioClip[] ad;
    public static PlayerShotSFX1 instance;
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
    }

    public void SFX_shoot(int index)
    {
        sfx.clip = ad[index];
        if (EncryptedPlayerPrefs.GetInt("MUSIC", 1) == 1)
        {
            sfx.Play();
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}
