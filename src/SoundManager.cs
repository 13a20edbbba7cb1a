using UnityEngine;

/// <summary>
/// Plays the game's effects and background music. Effects play only while UserPrefs.isSound is
/// on and music only while UserPrefs.isMusic is on.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
    public SoundDatabase _soundDatabase;
    public AudioSource MusicSource;
    public AudioSource EffectsSource;

    void Start()
    {
        MusicSource.loop = true;
        MusicSource.Play();
        UnMuteMusic();
        UnMuteSound();
    }

    public void PlaySounds(AudioClip clip)
    {
        if (UserPrefs.isSound && clip != null)
        {
            EffectsSource.PlayOneShot(clip);
        }
    }

    public void PlayBullethit(AudioClip clip)
    {
        PlaySounds(clip);
    }

    public void MuteMusic()
    {
        MusicSource.mute = true;
    }

    public void UnMuteMusic()
    {
        MusicSource.mute = !UserPrefs.isMusic;
    }

    public void MuteSound()
    {
        EffectsSource.mute = true;
    }

    public void UnMuteSound()
    {
        EffectsSource.mute = !UserPrefs.isSound;
    }

    /// <summary>
    /// Silences the music while a popup is open; the effects source keeps playing.
    /// </summary>
    public void muteMusicExceptEffectSource()
    {
        MusicSource.mute = true;
    }
}

/// <summary>
/// The named clips the scripts play.
/// </summary>
[CreateAssetMenu(fileName = "SoundDatabase", menuName = "HelpMe!/SoundDatabase")]
public class SoundDatabase : ScriptableObject
{
    public AudioClip buttonClickSound;
    public AudioClip Popup;
    public AudioClip Error;
    public AudioClip Upgrade;
    public AudioClip WeaponUnlocked;
    public AudioClip EquipSound;
    public AudioClip DeEquipSound;
    public AudioClip levelCompleteSound;
    public AudioClip levelFailSound;
    public AudioClip _ZombieWaveSound;
    public AudioClip PistolShot;
    public AudioClip SMGShot;
    public AudioClip ShotGunShot;
    public AudioClip RPGShot;
    public AudioClip PistolReload;
    public AudioClip SMGReload;
    public AudioClip ShotGunReload;
    public AudioClip RPGReload;
    public AudioClip BulletImpact;
    public AudioClip Explosion;
    public AudioClip SmallExplosion;
    public AudioClip SantaSnoring;
    public AudioClip LadySantaSnoring;
}
