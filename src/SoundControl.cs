/*
 * Binds three sliders to master, effects and music volume, and stores the values in PlayerPrefs.
 * Start finds the effects source on the tagged AnimalContainer and the music source on the
 * PlayerMotor object, even if that object is inactive. On first run it writes defaults of 1, then
 * loads the saved values into the sliders. ChangeVolume applies the slider values and saves them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using TMPro;

public class SoundControl : MonoBehaviour
{
    [SerializeField]
    private Slider mainVolumeSlider;
    [SerializeField]
    private Slider effectsVolumeSlider;
    [SerializeField]
    private Slider musicVolumeSlider;
    [SerializeField]
    private AudioSource effectsSource;
    [SerializeField]
    private AudioSource musicSource;


    // Start is called before the first frame update
    void Start()
    {
        effectsSource = GameObject.FindGameObjectWithTag("AnimalContainer").GetComponent<AudioSource>();
        musicSource = FindObjectOfType<PlayerMotor>(true).gameObject.GetComponent<AudioSource>();

        // Only musicVolume is checked; its absence is taken to mean that none of the three keys
        // exist yet.
        if(!PlayerPrefs.HasKey("musicVolume"))
        {
            PlayerPrefs.SetFloat("musicVolume", 1);
            PlayerPrefs.SetFloat("mainVolume", 1);
            PlayerPrefs.SetFloat("effectsVolume", 1);
            Load();
        }
        else
        {
            Load();
        }
    }

    public void ChangeVolume()
    {
        // AudioListener.volume scales all sound, so the effects and music levels are multiplied by
        // it.
        AudioListener.volume = mainVolumeSlider.value;
        effectsSource.volume = effectsVolumeSlider.value;
        musicSource.volume = musicVolumeSlider.value;

        Save();
    }

    private void Load()
    {
        // All three are read first: moving a slider saves every slider's value.
        float mainVolume = PlayerPrefs.GetFloat("mainVolume");
        float effectsVolume = PlayerPrefs.GetFloat("effectsVolume");
        float musicVolume = PlayerPrefs.GetFloat("musicVolume");
        mainVolumeSlider.value = mainVolume;
        effectsVolumeSlider.value = effectsVolume;
        musicVolumeSlider.value = musicVolume;
    }

    private void Save()
    {
        PlayerPrefs.SetFloat("musicVolume", musicVolumeSlider.value);
        PlayerPrefs.SetFloat("mainVolume", mainVolumeSlider.value);
        PlayerPrefs.SetFloat("effectsVolume", effectsVolumeSlider.value);
    }

}
