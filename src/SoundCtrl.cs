using UnityEngine;

/// <summary>
/// Plays the enemy attack, item, heart and storm sounds, each from its own clip, only when the
/// "MUSIC" preference is 1, the same way PlayerShotSFX plays shots.
/// </summary>
public class SoundCtrl : MonoBehaviour
{
    public AudioSource sfx;
    // 0 enemy attack, 1 item, 2 heart, 3 storm
    public AudioClip[] ad;

    public static SoundCtrl instance;
    void Awake()
    {
        instance = this;
    }

    public void SFX_enemyattack()
    {
        SFX_play(0);
    }

    public void SFX_itemget()
    {
        SFX_play(1);
    }

    public void SFX_heart()
    {
        SFX_play(2);
    }

    public void SFX_Storm()
    {
        SFX_play(3);
    }

    void SFX_play(int index)
    {
        sfx.clip = ad[index];
        if (EncryptedPlayerPrefs.GetInt("MUSIC", 1) == 1)
        {
            sfx.Play();
        }
    }
}
