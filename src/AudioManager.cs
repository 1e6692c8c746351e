using System.Linq;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager AM;
    [SerializeField] private AudioClip[] audios;
    
    private void Awake()
    {
        if (AM != null)
            Destroy(AM);

        else
            AM = this;
        
    }

    private void Start()
    {
        if (PlayerPrefs.GetInt("settings_customFXVolume") == 1)
        {
            AudioSource audio = GetComponent<AudioSource>();
            audio.volume = PlayerPrefs.GetFloat("settings_fxVolume");
        }
        
        // Clip indices follow the order Resources.LoadAll returns for AudioFX. This replaces any
        // list set in the inspector.
        AudioClip[] audioFiles = Resources.LoadAll("AudioFX", typeof(AudioClip)).Cast<AudioClip>().ToArray();
        audios = audioFiles;
    }

    /// <summary>
    /// audioVolume overrides the settings volume from Start for every later sound. duration is
    /// passed as PlayOneShot's volume scale.
    /// </summary>
    public void AudioPlayer(int audioIndex, float duration, float audioVolume)
    {
        AudioSource audio = GetComponent<AudioSource>();
        audio.volume = audioVolume;
        audio.PlayOneShot(audios[audioIndex], duration);
    }
}
