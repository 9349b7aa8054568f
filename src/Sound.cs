/*
 * Audio hub that survives scene loads. It plays an opening clip and, after 5 seconds, starts
 * background music and loads the Home scene. Other scripts call its public methods for click and
 * other clips and to swap or stop background music, and each mouse press spawns particlesTouch at
 * the pointer. Every play call is skipped unless PlayerPrefs IsSound is 0, which is also what an
 * unset key reads as.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Sound : MonoBehaviour {

    public AudioSource audioBG;
	public AudioClip[] soundBG;

    public AudioSource audioClick;

    public AudioSource audio_NPT;
    public AudioSource audio_beatuful;

	public GameObject particlesTouch; //Hieu ung touch screen
	
	private int currentIndex;

	// Use this for initialization
	void Awake () 
	{
		DontDestroyOnLoad (gameObject);
	}

	void Start()
	{
		if(PlayerPrefs.GetInt("IsSound") == 0)
		{
            if (audio_NPT != null)
			{
            	audio_NPT.Play ();
			}
		}

        Invoke("NextScreen", 5f);
	}

    void NextScreen()
    {
		//Home
        PlayAudioBG();
        Application.LoadLevel("Home");
    }

	// Update is called once per frame
	void Update () 
	{
		if(Time.timeScale == 0)
		{
			return;
		}

		if(Input.GetMouseButtonDown(0))
		{
			Vector3 inWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if(particlesTouch != null)
			{
				// The mouse position has zero depth, so the world point carries the camera's z; it
				// is reset to 0 here for the particles.
				Instantiate(particlesTouch, new Vector3(inWorldPos.x, inWorldPos.y, 0f), Quaternion.identity);
			}
		}
	}

    public void PlayAudioClick()
    {
		if(PlayerPrefs.GetInt("IsSound") == 0)
		{
        	if(audioClick!= null)
			{
	            audioClick.Play();
			}
		}
    }

    public void PlayAudioBeautyful()
    {
        if (PlayerPrefs.GetInt("IsSound") == 0)
        {
            if (!audio_beatuful.isPlaying)
            {
                audio_beatuful.Play();
            }
        }
    }

    public void PlayAudioBG()
    {
        if (PlayerPrefs.GetInt("IsSound") == 0)
        {
            if (audioBG != null)
            {
                audioBG.Play();
            }
        }
    }

	public void SetMusicBG(int index)
	{
		// currentIndex starts at 0, so asking for index 0 before any other index does nothing.
		// Repeating the current index never restarts the music.
		if(currentIndex != index)
		{
			currentIndex = index;
			
			audioBG.clip = soundBG[index];
			if(PlayerPrefs.GetInt("IsSound") == 0)
			{
        		if(audioBG!= null)
				{
		            audioBG.Play();
				}
			}
		}
	}

    public void TurnoffSoundBG()
    {
        if (audioBG != null)
        {
            audioBG.Stop();
        }
    }
}
