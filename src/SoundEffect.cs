/*
 * Scene sound player on one AudioSource. Each PlayAudio method loads one clip, sets full volume
 * and a loop flag and plays it, replacing whatever was playing. Start plays audio_start, looping
 * if LoopSoundStart is set. All methods except PlayAudioStep and StopAudioEffect require IsSound
 * to be 0 and their clip to be set. PlayAudioFinishAction picks a random clip from
 * audio_DoneAction and does not cut off a sound that is already playing.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundEffect : MonoBehaviour {

    public AudioClip audio_start;
    public bool LoopSoundStart;
    
    public AudioClip audio_Finish; //Finish
    public AudioClip audio_xanuoc;
    public AudioClip audio_Cap;
    public AudioClip audio_star1;
    public AudioClip audio_star2;
	public AudioClip audio_eat;
	public AudioClip audio_drink;
    public AudioClip audio_CapSucess;
	public AudioClip[] audio_DoneAction;

    public bool ShowBanner;

	// Use this for initialization
	void Awake () 
	{
	 
	}

    /// <summary>
    /// Plays the given clip with no IsSound check, so the caller decides whether sound is on.
    /// </summary>
    public void PlayAudioStep(AudioClip a,bool loop)
    {
        audio.clip = a;
        audio.volume = 1f;
        audio.loop = loop;
        audio.Play();
    }
	
	void Start () 
	{
		PlayAudioStart();
	}
	
	void Update () 
	{
	}

    public void PlayAudioStart()
    {
        if (PlayerPrefs.GetInt("IsSound") == 0)
        {
            if (audio_start != null)
            {
                audio.clip = audio_start;
                audio.volume = 1f;
                if (LoopSoundStart)
                {
                    audio.loop = true;
                }
                else
                {
                    audio.loop = false;
                }
                audio.Play();
            }
        }
    }

    /// <summary>
    /// An unset clip leaves the current sound playing rather than stopping it.
    /// </summary>
    public void PlayAudioStar1()
    {
        if (PlayerPrefs.GetInt("IsSound") == 0)
        {
            if (audio_star1 != null)
            {
                audio.clip = audio_star1;
                audio.volume = 1f;
                audio.loop = false;
                audio.Play();
            }
        }
    }

    public void PlayAudioStar2()
    {
        if (PlayerPrefs.GetInt("IsSound") == 0)
        {
            if (audio_star2 != null)
            {
                audio.clip = audio_star2;
                audio.volume = 1f;
                audio.loop = false;
                audio.Play();
            }
        }
    }

    public void PlayAudioCap()
    {
        if (PlayerPrefs.GetInt("IsSound") == 0)
        {
            if (audio_Cap != null)
            {
                audio.clip = audio_Cap;
                audio.volume = 1f;
                audio.loop = false;
                audio.Play();
            }
        }
    }

	/// <summary>
	/// The eat, drink and xanuoc clips loop until StopAudioEffect or another clip replaces them;
	/// the star, cap and finish clips play once.
	/// </summary>
	public void PlayAudioEat()
	{
        if (PlayerPrefs.GetInt("IsSound") == 0)
        {
            if (audio_eat != null)
            {
                audio.clip = audio_eat;
                audio.volume = 1f;
				audio.loop = true;
                audio.Play();
            }
        }
	}

	public void PlayAudioDrink()
	{
        if (PlayerPrefs.GetInt("IsSound") == 0)
        {
            if (audio_drink != null)
            {
                audio.clip = audio_drink;
                audio.volume = 1f;
				audio.loop = true;
                audio.Play();
            }
        }
	}

	public void PlayAudioXanuoc()
	{
		if (PlayerPrefs.GetInt("IsSound") == 0)
		{
			if (audio_xanuoc != null)
			{
				audio.clip = audio_xanuoc;
				audio.volume = 1f;
				audio.loop = true;
				audio.Play();
			}
		}
	}

	public void PlayAudioCapSucess()
	{
		if (PlayerPrefs.GetInt("IsSound") == 0)
		{
			if (audio_CapSucess != null)
			{
				audio.clip = audio_CapSucess;
				audio.volume = 1f;
				audio.loop = false;
				audio.Play();
			}
		}
	}

    public void PlayAudioFinishScreen()
    {
        if (PlayerPrefs.GetInt("IsSound") == 0)
        {
            if (audio_Finish != null)
            {
                audio.clip = audio_Finish;
                audio.volume = 1f;
                audio.loop = false;
                audio.Play();
            }
        }
    }

	public void PlayAudioFinishAction()
	{
		// Random.Range on ints excludes the upper bound, so for three clips index is 0, 1 or 2.
		int index = Random.Range(0,audio_DoneAction.Length);
		if (PlayerPrefs.GetInt("IsSound") == 0)
		{
			// While any clip on this source plays, including a looping one, the finish sound is
			// dropped, not queued.
			if(audio_DoneAction[index] != null && !audio.isPlaying)
			{
				audio.clip = audio_DoneAction[index];
				audio.volume = 1f;
				audio.loop = false;
				audio.Play();
			}
		}
	}

    /// <summary>
    /// Stops whatever this source is playing, the looping clips included.
    /// </summary>
    public void StopAudioEffect()
    {
        audio.Stop();
    }
}
