/*
 * Keeps one audio player that lasts across scenes: the first instance survives scene loads, and
 * any later copy destroys itself. The music methods swap the clip on the attached AudioSource and
 * play it. Each effect method plays a one-shot on the same source, gated by Constants.isSoundOn.
 * The exceptions are the level-complete and game-over sounds, which follow the music setting
 * instead.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives scene loads and records that a surviving instance already exists.
    /// </summary>
    private static bool objCreated = false;

    public AudioClip menu_music_clip;
    public AudioClip ingame_music_clip;
    public AudioClip btn_sound_clip;
    public AudioClip level_complete, game_over, greenRing, carCrash, starsCollect;
    public AudioClip punchHit_Sound, bulletHit_Sound, pickUp_Sound, death_Sound, jum_Sound, alert_Beep, rampage_Sound, checkPoint_Sound, type_Writer_Sound, bullet_Shoot_Sound;

    // Use this for initialization
    private void Awake()
    {
        if (!objCreated)
        {
            DontDestroyOnLoad(gameObject);
            objCreated = true;    // do your stuff here that you only want to occur once.
        }
        else
        {
            // Destroys the whole duplicate GameObject, AudioSource included.
            Destroy(gameObject); // ensures this will be destroyed and not loaded in Main screen
        }
    }
    /// <summary>
    /// Does nothing when music is off, leaving the source as it was.
    /// </summary>
    public void MenuMusicPlay()
    {
        if (Constants.isMusicOn())
        {
            gameObject.GetComponent<AudioSource>().clip = menu_music_clip;
            GetComponent<AudioSource>().Play();
            print("menu music");
        }
    }

    public void IngameMusicPlay()
    {
        if (Constants.isMusicOn())
        {
            gameObject.GetComponent<AudioSource>().clip = ingame_music_clip;
            GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// Despite its name, this restarts menu music when music is on and stops the source otherwise.
    /// </summary>
    public void StopMusicCheck()
    {
        if (Constants.isMusicOn())
        {
            MenuMusicPlay();
        }
        else
        {
            GetComponent<AudioSource>().Stop();
        }

    }

    /// <summary>
    /// PlayOneShot layers the clip over the playing music instead of replacing the source's clip.
    /// </summary>
    public void ButtonSoundPlay()
    {

        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(btn_sound_clip, 1);
        }

    }
    public void StarsSoundPlay()
    {

        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(starsCollect, 1);
        }

    }

    public void GreenRingSoundPlay()
    {

        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(greenRing, 1);
        }

    }

    public void CarCrashSoundPlay()
    {
        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(carCrash, 1);
        }
    }

    /// <summary>
    /// Checks the music flag rather than the sound flag, so muting effects alone still lets this
    /// play.
    /// </summary>
    public void LevelCompleteSound()
    {

        if (Constants.isMusicOn())
        {
            GetComponent<AudioSource>().PlayOneShot(level_complete, 1);
        }

    }
    public void GameOverSound()
    {

        if (Constants.isMusicOn())
        {
            GetComponent<AudioSource>().PlayOneShot(game_over, 1);
        }

    }
    public void PunchHitSound()
    {
        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(punchHit_Sound, 1);
        }
    }
    public void BulletHitSound()
    {
        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(bulletHit_Sound, 1);
        }
    }

    public void DeathSound()
    {

        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(death_Sound, 1);
        }

    }

    public void JumpSound()
    {

        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(jum_Sound, 1);
        }
    }

    public void AlertSound()
    {

        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(alert_Beep, 1);
        }
    }
    public void RampageObjectiveSound()
    {

        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(rampage_Sound, 1f);
        }

    }
    public void CheckPointObjSound()
    {
        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(checkPoint_Sound, 1f);
        }
    }
    /// <summary>
    /// Plays at half volume, while the other effects play at full volume.
    /// </summary>
    public void TypeWriterSound()
    {
        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(type_Writer_Sound, 0.5f);
        }
    }
    public void BulletShootSound()
    {
        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(bullet_Shoot_Sound, 1f);
        }
    }
    public void PickUpSound()
    {
        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(pickUp_Sound, 1f);
        }
    }

}
