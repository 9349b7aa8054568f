/*
 * Clears two freckles with a dragged item: contact with either named target hides that freckle's
 * hint, fades the target and copies its colour onto the matching freckle, and at alpha 0.3
 * destroys both with sound and effect. Once both targets are gone, Update stops the item, sends it
 * home and calls FinishEff.Finish 1.5 s later.
 */
using UnityEngine;

public class ClearBBCream : MonoBehaviour
{
	public string NameTarget1;
	public string NameTarget2;
	public GameObject HelpFreckle1;
	public GameObject HelpFreckle2;
	public GameObject Freckle1;
	public GameObject Freckle2;
	public DrapItem myDrap;
	public SoundEffect SoundPlay;
	public EffDoneAction effManager;
	public FinishScreen FinishEff;
	bool Check;
	void Start ()
	{
	
	}

	void Update ()
	{
		if (Check)
		if (GameObject.Find (NameTarget1) == null&&GameObject.Find (NameTarget2) == null) {

			Check=false;
			myDrap.StopMove ();
			myDrap.SetPosDefault_MoveEff (false);
			Invoke ("FinishCurrentScreen", 1.5f);
		}
	}
	void OnTriggerStay2D (Collider2D other)
	{		
		if (other.gameObject.name == NameTarget1) {
			if (HelpFreckle1.activeInHierarchy)
							HelpFreckle1.SetActive (false);
			Check=true;
			Color myColor = other.GetComponent<SpriteRenderer> ().color;
			// From opaque, 0.7 / 0.007 gives about 100 contact steps before removal; the freckle
			// gets the target's whole colour, not only its alpha.
			myColor = new Color (myColor.r, myColor.g, myColor.b, myColor.a - 0.007f);
						other.GetComponent<SpriteRenderer> ().color = myColor;
						Freckle1.GetComponent<SpriteRenderer> ().color = myColor;
			if (myColor.a <= 0.3f) {
				Destroy (other.gameObject);
				Destroy (Freckle1);
				SoundPlay.PlayAudioFinishAction (); 
				// Destroy is deferred to frame end, so other.transform is still valid here.
				effManager.CreatEff (other.transform);
			}
		}else if(other.gameObject.name == NameTarget2)
		{
			if (HelpFreckle2.activeInHierarchy)
				HelpFreckle2.SetActive (false);
			Check=true;
			Color myColor = other.GetComponent<SpriteRenderer> ().color;
						myColor = new Color (myColor.r, myColor.g, myColor.b, myColor.a - 0.007f);
						other.GetComponent<SpriteRenderer> ().color = myColor;
			Freckle2.GetComponent<SpriteRenderer> ().color = myColor;
			if (myColor.a <= 0.3f) {

				Destroy (other.gameObject);
				Destroy (Freckle2);
				SoundPlay.PlayAudioFinishAction (); 
				effManager.CreatEff (other.transform);
			}
		}
	}
	void FinishCurrentScreen ()
	{
		FinishEff.Finish ();
	}
}
