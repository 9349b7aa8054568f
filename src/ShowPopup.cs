/*
 * Runs a timed popup. After timeDelayPlaySound seconds it shows TextPopup, swaps the default mouth
 * for the speaking one and plays up to two clips in turn. It then restores the mouth, hides the
 * text and activates OJReceiveMess, sending it mess. The waits come from the clip lengths read in
 * Start, so each stage lasts as long as its clip even when sound is off.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ShowPopup : MonoBehaviour {

    public int timeDelayPlaySound;

	public AudioClip audio_popup;
    public AudioClip audio_popup2;

    public float time;
    public float time2;

	public GameObject OJReceiveMess;
	public string mess;
    public GameObject MouthSpeak;
    public GameObject MouthDF;
    public GameObject TextPopup;

	// Use this for initialization
	void Start () 
	{
        Invoke("PlayAudio", timeDelayPlaySound);
		if(audio_popup != null)
		{
			time = audio_popup.length;
		}

        if (audio_popup2 != null)
        {
            time2 = audio_popup2.length;
        }
	}

	void PlayAudio()
	{
        if (TextPopup != null)
        {
            TextPopup.SetActive(true);
        }

        MouthDF.SetActive(false);
        if (MouthSpeak != null)
        {
            MouthSpeak.SetActive(true);
        }

		if(PlayerPrefs.GetInt("IsSound") == 0)
		{
		    if(audio_popup != null)
		    {
		        audio.clip = audio_popup;
		        audio.loop = false;
		        audio.Play();
		    }
		}

        // When a clip is unset, time or time2 keeps its inspector value, and that value sets the
        // wait.
        if (audio_popup2 == null)
        {
            Invoke("ClosePopup", time);
        }
        else
        {
            Invoke("PlayAudio2", time);
        }
	}

    void PlayAudio2()
    {
        if (PlayerPrefs.GetInt("IsSound") == 0)
        {
            if (audio_popup2 != null)
            {
                audio.clip = audio_popup2;
                audio.loop = false;
                audio.Play();
            }
        }

        Invoke("ClosePopup", time2);
    }

	void ClosePopup()
	{
        if (MouthSpeak != null)
        {
            Destroy(MouthSpeak);
        }

        MouthDF.SetActive(true);

        if (TextPopup != null)
        {
            TextPopup.SetActive(false);
        }

		audio.Stop();
		Next();
	}

	void Next()
	{
        if (OJReceiveMess != null)
		{
			OJReceiveMess.SetActive(true);
			// An empty mess only activates the receiver and sends nothing.
			if(mess != null && mess != string.Empty)
			{
				OJReceiveMess.SendMessage(mess,SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void Update()
	{

	}
}
