/*
 * Reveals bubbles in array order, one per ShowBubble call, with an optional sound; FinishAction
 * returns the bar cleanser to its default spot, plays the finish sound and effect, starts the next
 * shower if one is set, and destroys this object.
 */
using UnityEngine;

public class Action_Cleanser : MonoBehaviour
{
	public GameObject[] Bubbles;
	public GameObject CleanserInBar;
	public ActiveToPlay NextShower;
	private int index;
	public SoundEffect SoundPlay;
	public EffDoneAction EffManager;
	public Transform EffTransform;
	public AudioClip audioeff;

	void Start ()
	{
	}

	void Update ()
	{
	
	}

	void ShowBubble ()
	{
		Bubbles [index].SetActive (true);
		PlayAudio ();
		// index is never reset, so more calls than Bubbles elements go out of range.
		index++;
	}
	void PlayAudio ()
	{
		if (PlayerPrefs.GetInt ("IsSound") == 0 && audioeff != null) {
			audio.clip = audioeff;
			audio.volume = 1;
			audio.loop = false;
			audio.Play ();
		}
	}
	void FinishAction ()
	{
		CleanserInBar.SetActive (true);
		CleanserInBar.GetComponent<DrapItem> ().SetPosDefault_NotMoveEff ();
		SoundPlay.PlayAudioFinishAction (); 
		EffManager.CreatEff (EffTransform);
		if (NextShower != null)
			NextShower.Active ();

		Destroy (gameObject);
		
	}
}
