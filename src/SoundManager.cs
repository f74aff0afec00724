/*
 * Ties the music and effects sliders to exposed AudioMixer parameters and to the saved volume
 * settings. Start loads the saved values into the sliders and applies them. Each public method
 * reads its slider, stores the value in GameControl's save data and sets the mixer.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour {
    public AudioSource music;

	public AudioMixer masterMixer;


    private Slider soundSlider;
    private Slider musicSlider;

	void Start()
	{
        musicSlider = GameObject.Find("MusicSlider").GetComponent<Slider>(); 
        soundSlider = GameObject.Find("SoundEffectSlider").GetComponent<Slider>(); 

        // FindChild searches only this object's direct children.
        music = transform.FindChild("Music").GetComponent<AudioSource>();

        //Set Slider
        musicSlider.value = GameControl.inst.gameData.musicVolume;
        soundSlider.value = GameControl.inst.gameData.soundVolume;
        
        SoundVolume();
		MusicVolume();
	}

	public void MusicVolume()
	{
        float volume = musicSlider.value;
        // Values at or below -40 are sent as -200, muting the group, while the slider value itself
        // is stored unchanged.
        if (volume <= -40)
            volume = -200;
        GameControl.inst.gameData.musicVolume = musicSlider.value;      
        masterMixer.SetFloat("musicVolume", volume);
        
	}

	public void SoundVolume()
	{
        float volume = soundSlider.value;
        if (volume <= -40)
            volume = -200;
        GameControl.inst.gameData.soundVolume = soundSlider.value;
        masterMixer.SetFloat("soundVolume", volume);
	}
}
