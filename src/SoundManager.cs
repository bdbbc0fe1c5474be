/*
 * Keeps one sound player alive across scene loads and gives other code a named call for each
 * effect and for the two music tracks. The first instance to wake becomes Instance and survives
 * loads, and any later copy destroys its own GameObject. Effects play through SFXSource with
 * PlayOneShot, so they can overlap, while music runs on BGMSource. Mute settings from
 * DataManager.Instance are applied as zero volume at Start and again after each fade, rather than
 * by stopping playback.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
    private static SoundManager instance;

    public AudioSource BGMSource;
    public AudioClip mainBGM;
    public AudioClip ingameBGM;
    public AudioSource SFXSource;
    public AudioClip clickClip; //일반적인 버튼을 눌렀을때
    public AudioClip errorClip; //구매 실패했을때
    public AudioClip buyClip; //구매 성공했을때
    public AudioClip successClip; //직업 변경 성공했을때
    public AudioClip playerDeathClip;
    /// <summary>
    /// Indexed by the caller's booster number, which must be a valid index.
    /// </summary>
    public AudioClip[] boosterClip;
    public AudioClip boxOpenClip;
    public AudioClip menuChangeClip;
    public AudioClip[] startClip;
    public AudioClip[] pistolClip;
    public AudioClip launcherClip;
    public AudioClip[] rocketStartClip;
    public AudioClip barricadePassClip;
    public AudioClip[] enemyAttackedClip;
    public AudioClip rebornClip;
    public AudioClip tongueClip;
    public AudioClip flipCardClip;
    public AudioClip itemUseClip;
    public AudioClip motherMaggotClip;
    public AudioClip playerShootClip;
    public AudioClip explosionClip;
    public AudioClip eatMeatClip;
    public AudioClip[] resultClip;
    public AudioClip rottenMaggotClip;
    public AudioClip syringeClip;
    public AudioClip laserClip;
    public AudioClip chargeClip;
    public AudioClip pickGoldClip;
    public AudioClip airSupportClip;

    /// <summary>
    /// Volume levels for unmuted music and effects, shared by all instances; a change takes effect
    /// only at the next volume reset in Start or after a fade.
    /// </summary>
    public static float bgmVolumeScale = 0.65f;
    public static float sfxVolumeScale = 1.0f;

    /// <summary>
    /// Null before any SoundManager has run Awake.
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// The first instance to wake keeps itself; any later duplicate is removed together with its
    /// GameObject.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else
        {
            DestroyObject(this.gameObject);
        }
    }

    /// <summary>
    /// Applies the mute settings before starting the main track, so the track starts at the chosen
    /// volume.
    /// </summary>
    void Start()
    {
        SetSoundONOFF();
        PlayMainBGM();
    }

    /// <summary>
    /// Muting sets the volume to 0 instead of stopping, so a source keeps playing silently.
    /// </summary>
    private void SetSoundONOFF()
    {
        if (!DataManager.Instance.bgmOff)
        {
            BGMSource.volume = bgmVolumeScale;
        }
        else
        {
            BGMSource.volume = 0f;
        }

        if (!DataManager.Instance.sfxOff)
        {
            SFXSource.volume = sfxVolumeScale;
        }
        else
        {
            SFXSource.volume = 0f;
        }
    }

    public void ClickSound()
    {
        SFXSource.PlayOneShot(clickClip);
    }

    public void ErrorSound()
    {
        SFXSource.PlayOneShot(errorClip);
    }

    public void BuySound()
    {
        SFXSource.PlayOneShot(buyClip);
    }

    public void SuccessSound()
    {
        SFXSource.PlayOneShot(successClip);
    }

    public void PlayerDeathSound()
    {
        SFXSource.PlayOneShot(playerDeathClip);
    }

    public void BoosterSound(int boostNum)
    {
        SFXSource.PlayOneShot(boosterClip[boostNum]);
    }

    public void BoxOpenSound()
    {
        SFXSource.PlayOneShot(boxOpenClip);
    }

    public void MenuChangeSound()
    {
        SFXSource.PlayOneShot(menuChangeClip);
    }

    /// <summary>
    /// Picks a random clip; the int form of Random.Range excludes its upper bound, so any element
    /// can be chosen, and the array needs at least one clip.
    /// </summary>
    public void StartSound()
    {
        SFXSource.PlayOneShot(startClip[UnityEngine.Random.Range(0, startClip.Length)]);
    }

    public void PistolSound()
    {
        SFXSource.PlayOneShot(pistolClip[UnityEngine.Random.Range(0, pistolClip.Length)]);
    }

    public void LauncherSound()
    {
        SFXSource.PlayOneShot(launcherClip);
    }

    public void RocketStartSound()
    {
        SFXSource.PlayOneShot(rocketStartClip[UnityEngine.Random.Range(0, rocketStartClip.Length)]);
    }

    public void BarricadePassSound()
    {
        SFXSource.PlayOneShot(barricadePassClip);
    }

    public void EnemyAttackedSound()
    {
        SFXSource.PlayOneShot(enemyAttackedClip[UnityEngine.Random.Range(0, enemyAttackedClip.Length)]);
    }

    public void RebornClipSound()
    {
        SFXSource.PlayOneShot(rebornClip);
    }

    public void TongueSound()
    {
        SFXSource.PlayOneShot(tongueClip);
    }

    public void FlipCardSound()
    {
        SFXSource.PlayOneShot(flipCardClip);
    }

    public void ItemUseSound()
    {
        SFXSource.PlayOneShot(itemUseClip);
    }

    public void MotherMaggotSound()
    {
        SFXSource.PlayOneShot(motherMaggotClip);
    }

    public void PlayerShootSound()
    {
        SFXSource.PlayOneShot(playerShootClip);
    }

    public void ExplosionSound()
    {
        SFXSource.PlayOneShot(explosionClip);
    }

    public void EatMeatSound()
    {
        SFXSource.PlayOneShot(eatMeatClip);
    }

    /// <summary>
    /// number must be a valid index into resultClip.
    /// </summary>
    public void ResultSound(int number)
    {
        SFXSource.PlayOneShot(resultClip[number]);
    }

    public void RottenMaggotSound()
    {
        SFXSource.PlayOneShot(rottenMaggotClip);
    }

    public void SyringeSound()
    {
        SFXSource.PlayOneShot(syringeClip);
    }

    public void LaserSound()
    {
        SFXSource.PlayOneShot(laserClip);
    }

    public void ChargeSound()
    {
        SFXSource.PlayOneShot(chargeClip);
    }

    /// <summary>
    /// Plays at 0.4 of the source's volume.
    /// </summary>
    public void PickGoldSound()
    {
        SFXSource.PlayOneShot(pickGoldClip, 0.4f);
    }

    public void AirSupportSound()
    {
        SFXSource.PlayOneShot(airSupportClip);
    }

    /// <summary>
    /// Stopping first restarts the track even if it was already playing; it then starts after a 1
    /// second delay.
    /// </summary>
    public void PlayMainBGM()
    {
        BGMSource.clip = mainBGM;
        BGMSource.Stop();
        BGMSource.PlayDelayed(1f);
    }

    public void PlayIngameBGM()
    {
        BGMSource.clip = ingameBGM;
        BGMSource.Stop();
        BGMSource.PlayDelayed(1f);
    }

    public void FadeOutAndPlayMusic(bool main)
    {
        StartCoroutine(FadeoutAndPlay(main));
    }

    /// <summary>
    /// Lowers the music volume by 0.5 per unscaled second, so it still fades while Time.timeScale
    /// is 0; from 0.65 this takes about 1.3 seconds. Music that is already muted skips the loop.
    /// The volume is then restored from the mute setting, and the chosen track starts after its own
    /// 1 second delay.
    /// </summary>
    public IEnumerator FadeoutAndPlay(bool main)
    {
        while (BGMSource.volume > 0.01f)
        {
            BGMSource.volume -= Time.unscaledDeltaTime * 0.5f;
            yield return null;
        }

        BGMSource.Stop();

        if (!DataManager.Instance.bgmOff)
        {
            BGMSource.volume = bgmVolumeScale;
        }
        else
        {
            BGMSource.volume = 0f;
        }

        if (main)
        {
            PlayMainBGM();
        }
        else
        {
            PlayIngameBGM();
        }
    }
}
