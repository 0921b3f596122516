using Example;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : GameTest
{
    [Fact]
    public void Job03_SoundAndMusicSettings()
    {
        Load("Main_Menu");
        Commands.Click("MainMenuScript", "setMusic", "false");
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.Equal("Musics: shown off", Commands.Show("Musics"));
        Assert.False(Find<AudioSource>("MusicSource").isPlaying);
        Commands.Click("MainMenuScript", "setSound", "false");
        int before = SoundCount;
        Commands.Click("MainMenuScript", "SettingButton");
        Assert.Equal(0, SoundCount - before);

        Commands.Click("OptionsUIController", "MusicClicked");
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.Equal("music_Img: shown sprite btnOn_Img fill 1.00", Commands.Show("music_Img"));
        Assert.Equal("menu_music_clip", Object.FindObjectOfType<SoundController>().GetComponent<AudioSource>().clip.name);
        Commands.Click("OptionsUIController", "SoundClicked");
        Assert.Equal("sound_Img: shown sprite btnOn_Img fill 1.00", Commands.Show("sound_Img"));
        Assert.Equal(new[] { "menu_music_clip", "btn_sound_clip" }, Sounds(before));

        Commands.Click("OptionsUIController", "MusicClicked");
        Assert.False(Object.FindObjectOfType<SoundController>().GetComponent<AudioSource>().isPlaying);
        Assert.Equal("music_Img: shown sprite btnOff_Img fill 1.00", Commands.Show("music_Img"));
    }
}
