/*
 * While the mouse is held on this object, effWater shows and audio_xanuoc loops if sound is on;
 * releasing hides the effect and stops the sound. ActiveVoisen calls GetLocal on
 * GetLocalPosToUseDrap and then activates ActiveToPlay on the same object.
 */
using UnityEngine;

public class Voisen : MonoBehaviour {

	public AudioClip audio_xanuoc;
	public GameObject effWater;

	// Use this for initialization
	void Start () 
	{
	 
	}
	
	// Update is called once per frame
	void Update () 
	{
	 
	}

	void ActiveVoisen()
	{
		GetComponent<GetLocalPosToUseDrap>().GetLocal();
        GetComponent<ActiveToPlay>().Active();
	}

	void OnMouseDown()
	{
        if (Time.timeScale == 0)
		{
			return;
		}

		effWater.SetActive(true);
		PlayAudio();
	}

	void OnMouseUp()
	{
		effWater.SetActive(false);
		audio.Stop();
	}

	public void PlayAudio()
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
}
