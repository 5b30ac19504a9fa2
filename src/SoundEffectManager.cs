/*
 * Plays one-shot sound effects through the AudioSource on this object and keeps one instance
 * reachable through the static instance property. Each play method checks
 * ControllerScript.isSoundOn first and does nothing when it returns false. Other scripts reach
 * these methods through instance, which is null until the first Awake runs.
 */
using UnityEngine;

public class SoundEffectManager : MonoBehaviour
{
    public AudioClip puttSound;
    public AudioClip levelSuccessSound;
    public AudioClip levelFailedSound;
     public AudioClip RingSound;
     public AudioClip FinalRingSound;
     public AudioClip DeathSound;
    
    static SoundEffectManager mInstance = null;

    public static SoundEffectManager instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// The first instance to wake becomes the shared one; any later copy destroys its entire
    /// GameObject, not just this component.
    /// </summary>
    public void Awake()
    {
        if (mInstance == null)
                                mInstance = this;
        else
        {
            Debug.Log("DESTROY");
            Destroy(this.gameObject);
        }
    }
	// Use this for initialization
	void Start ()
    {
        
    }

    public void playPuttSound()
    {
        // PlayOneShot lets overlapping effects play without cutting each other off.
        if (ControllerScript.isSoundOn())
        GetComponent<AudioSource>().PlayOneShot(puttSound);
    }

    public void playLevelSuccessSound()
    {
        if (ControllerScript.isSoundOn())
        GetComponent<AudioSource>().PlayOneShot(levelSuccessSound);
    }

    public void playLevelFailedSound()
    {
        if (ControllerScript.isSoundOn())
        GetComponent<AudioSource>().PlayOneShot(levelFailedSound);
    }

    public void PlayRingSound()
    {
        if (ControllerScript.isSoundOn())
            GetComponent<AudioSource>().PlayOneShot(RingSound);
    }

    public void PlayFinalRingSound()
    {
        if (ControllerScript.isSoundOn())
            GetComponent<AudioSource>().PlayOneShot(FinalRingSound);
    }
    public void PlayDeathSound()
    {
        if (ControllerScript.isSoundOn())
            GetComponent<AudioSource>().PlayOneShot(DeathSound);
    }
   
}
