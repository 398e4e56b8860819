/*
 * Connects two volume sliders to audio mixers. Start restores the saved slider values, and each
 * handler sets its mixer parameters and saves the slider value to PlayerPrefs. The sfx slider
 * drives both mixers, while music drives only the main one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
public class Setting : MonoBehaviour
{
    [SerializeField]
    private Slider sfx;
    [SerializeField]
    private Slider _bgMusic;
    [SerializeField]
    AudioMixer _audioMixer;
    [SerializeField]
    AudioMixer _TrainAudioMixer;
    // Use this for initialization
    void Start()
    {
        sfx.value = PlayerPrefs.GetFloat("Sfx");
      _bgMusic.value = PlayerPrefs.GetFloat("bgMusic");

    }

    public void sfxHandler(float value)
    {
        _audioMixer.SetFloat("FX",value);
        _TrainAudioMixer.SetFloat("TrainAudio", value);
        PlayerPrefs.SetFloat("Sfx", sfx.value);
    }

    public void musicHandler(float value)
    {
        _audioMixer.SetFloat("bgMusic", value);
        PlayerPrefs.SetFloat("bgMusic", _bgMusic.value);
    }
}
