/*
 * Runs the options screen: the music and sound toggles, and the choice between tilt and button
 * vehicle controls. Start seeds any missing PlayerPrefs entries and matches the sprites to
 * Constants. Each click then writes the new value through Constants, swaps the sprite and plays
 * the click sound from the shared SoundController.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OptionsUIController : MonoBehaviour
{
    /// <summary>
    /// Value 1 is stored alongside the off sprite and 0 alongside the on sprite, which matches the
    /// 0 that setBtns seeds on a first run.
    /// </summary>
    public void MusicClicked()
    {
        if (Constants.isMusicOn())
        {
            music_Img.sprite = btnOff_Img;
            Constants.setMusic(1);
            // Runs after setMusic, so the music state that the SoundController checks already
            // reflects this click.
            soundController.StopMusicCheck();


        }

        else {
            music_Img.sprite = btnOn_Img;
            Constants.setMusic(0);
            soundController.MenuMusicPlay();
        }
        soundController.ButtonSoundPlay();

    }



    public void SoundClicked()
    {
        if (Constants.isSoundOn())
        {
            sound_Img.sprite = btnOff_Img;
            Constants.setSound(1);

        }

        else {
            sound_Img.sprite = btnOn_Img;
            Constants.setSound(0);
        }
        soundController.ButtonSoundPlay();
    }

    // Use this for initialization

    void Start()
    {
        setBtns();
        soundController = FindObjectOfType<SoundController>();
        VehicleControlsUpdateUI();

    }

    void setBtns()
    {

        // On a first run it writes 0 and shows the on sprite, treating music, and below it sound,
        // as on by default.
        if (!PlayerPrefs.HasKey("music"))
        {
            PlayerPrefs.SetInt("music", 0);
            music_Img.sprite = btnOn_Img;

        }


        else {

            if (!Constants.isMusicOn())
            {
                music_Img.sprite = btnOff_Img;
            }

            else {
                music_Img.sprite = btnOn_Img;
            }


        }


        if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 0);
            sound_Img.sprite = btnOn_Img;

        }

        else {

            if (!Constants.isSoundOn())
            {
                sound_Img.sprite = btnOff_Img;
            }

            else {
                sound_Img.sprite = btnOn_Img;
            }



        }



    }

    public Sprite btnOn_Img;

    public Sprite btnOff_Img;

    public Image music_Img;

    public Image sound_Img;

    SoundController soundController;
    public void BackPressed()
    {
        soundController.ButtonSoundPlay();
        Resources.UnloadUnusedAssets();
    }



    public Sprite checkboxOn, checkboxOff;
    public Image tilt_Img, button_Img;
    /// <summary>
    /// Any stored value other than "tilt" shows the buttons checkbox as selected.
    /// </summary>
    void VehicleControlsUpdateUI() {
        if (Constants.GetVehicleControl() == "tilt")
        {
            tilt_Img.sprite = checkboxOn;
            button_Img.sprite = checkboxOff;

        }
        else
        {
            tilt_Img.sprite = checkboxOff;
            button_Img.sprite = checkboxOn;
        }
    }
    /// <summary>
    /// Any val other than "tilt" stores "buttons".
    /// </summary>
    public void CheckBoxClicked(string val) {
        if (val == "tilt")
        {
            tilt_Img.sprite = checkboxOn;
            button_Img.sprite = checkboxOff;
            Constants.SetVehicleControl("tilt");
        }
        else
        {
            tilt_Img.sprite = checkboxOff;
            button_Img.sprite = checkboxOn;
            Constants.SetVehicleControl("buttons");
        }
        soundController.ButtonSoundPlay();


    }

}
