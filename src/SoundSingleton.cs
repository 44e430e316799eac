/*
 * Creates one sound player on first use and keeps it across scene loads. It plays clips from
 * Resources/Sounds unless sound is switched off in PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// One sound player, kept across scenes.
/// </summary>
public class SoundSingleton : MonoBehaviour
{
    static SoundSingleton instance;

    AudioSource source;

    public static SoundSingleton Instance {
        get {
            // Unity's null check also holds once the object has been destroyed, so a destroyed
            // instance is rebuilt here with a new AudioSource.
            if (instance == null){
                GameObject go = new GameObject("SoundSingleton");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<SoundSingleton>();
                instance.source = go.AddComponent<AudioSource>();
            }
            return instance;
        }
    }

    public void playSound(string name){
        // When no setting is stored the default is 1, so sound is on until setSoundEnabled(false)
        // is called.
        if (PlayerPrefs.GetInt("soundEnabled", 1) == 1){
            source.PlayOneShot(Resources.Load<AudioClip>("Sounds/" + name));
        }
    }

    public void setSoundEnabled(bool enabled){
        PlayerPrefs.SetInt("soundEnabled", enabled ? 1 : 0);
    }
}
