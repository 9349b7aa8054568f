/*
 * Reveals face cream layers in array order, one per ShowCream call, each with an optional sound;
 * FinishAction hands back to the GUI cream, plays the finish sound and effect, and destroys this
 * object.
 */
using UnityEngine;

public class Action_BBCream : MonoBehaviour
{
	public GameObject[] BBCreamsInFace;
	public GameObject BBCreamInGUI;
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

	void ShowCream ()
	{
		BBCreamsInFace [index].SetActive (true);
		PlayAudio ();
		index++;
	}
	void PlayAudio ()
	{
		// GetInt yields 0 for a missing key, so sound is on unless IsSound was stored as nonzero.
		if (PlayerPrefs.GetInt ("IsSound") == 0 && audioeff != null) {
			audio.clip = audioeff;
			audio.volume = 1;
			audio.loop = false;
			audio.Play ();
		}
	}
	void FinishAction ()
	{
		BBCreamInGUI.SetActive (true);
		BBCreamInGUI.GetComponent<DrapBBCream> ().Done ();
		SoundPlay.PlayAudioFinishAction (); 
		EffManager.CreatEff (EffTransform);
		Destroy (gameObject);
		
	}
}
