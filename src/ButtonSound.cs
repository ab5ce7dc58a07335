/*
 * Plays the inspector-assigned click clip on this object's AudioSource unless the saved "sound"
 * setting marks audio as muted.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonSound : MonoBehaviour
{
    public AudioClip butnSoun;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void playButtonSound()
    {
        // A value of 1 means muted and silences the source; a missing key reads as 0, so a first
        // run plays the click.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            this.audio.volume = 0;
        }
        else if (PlayerPrefs.GetInt("sound") == 0)
        {
            this.audio.PlayOneShot(butnSoun);
            this.audio.volume = 1;
        }
    }

    public virtual void Main()
    {
    }
}
