using System.Linq;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager AM;
    [SerializeField] private AudioClip[] audios;
    private float fxVolume = 1;
    
    private void Awake()
    {
        if (AM != null)
            Destroy(this);

        else
            AM = this;
        
    }

    private void Start()
    {
        if (PlayerPrefs.GetInt("settings_customFXVolume") == 1)
        {
            fxVolume = PlayerPrefs.GetFloat("settings_fxVolume");
        }
        
        // Clip indices follow the order Resources.LoadAll returns for AudioFX. This replaces any
        // list set in the inspector.
        audios = Resources.LoadAll("AudioFX", typeof(AudioClip)).Cast<AudioClip>().ToArray();
    }

    /// <summary>
    /// audioVolume is scaled by the FX volume that Start read from the settings. duration is
    /// passed as PlayOneShot's volume scale.
    /// </summary>
    public void AudioPlayer(int audioIndex, float duration, float audioVolume)
    {
        AudioSource audio = GetComponent<AudioSource>();
        audio.volume = audioVolume * fxVolume;
        audio.PlayOneShot(audios[audioIndex], duration);
    }
}
