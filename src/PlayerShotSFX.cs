using UnityEngine;

/// <summary>
/// Plays the shot sound for the given index only when the "MUSIC" preference is 1, which is the
/// default.
/// </summary>
public class PlayerShotSFX : MonoBehaviour
{
    public AudioSource sfx;
    public AudioClip[] ad;

    public static PlayerShotSFX instance;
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
        // The sound setting is read from preferences on every shot, so toggling it takes effect
        // immediately.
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
