/*
 * Fades a named mask by 0.007 alpha per contact step with a dragged item; at 0.3 it removes the
 * mask with sound and effect, sends the item home, and 1.1 s later activates the next group and
 * destroys the current one.
 */
using UnityEngine;

public class ClearMask : MonoBehaviour
{
	public string NameTargetMask;
	public DrapItem myDrap;
	public GameObject HelpInFace;
	public SoundEffect SoundPlay;
	public EffDoneAction effManager;
	public GameObject NextGr;
	public GameObject CurrentGr;
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}
	
	void OnTriggerStay2D (Collider2D other)
	{		
		if (other.gameObject.name == NameTargetMask) {

			if (HelpInFace.activeInHierarchy)
				HelpInFace.SetActive (false);
			Color myColor = other.GetComponent<SpriteRenderer> ().color;
			myColor = new Color (myColor.r, myColor.g, myColor.b, myColor.a - 0.007f);
			other.GetComponent<SpriteRenderer> ().color = myColor;
			if (myColor.a <= 0.3f) {
				
				Destroy (other.gameObject);
				SoundPlay.PlayAudioFinishAction (); 
				// Destroy waits for frame end, so other.transform still gives the effect's
				// position.
				effManager.CreatEff (other.transform);

				myDrap.StopMove ();
				myDrap.SetPosDefault_MoveEff (false);
				Invoke ("Next", 1.1f);
				
			}
		}
	}
	void Next ()
	{
		if (NextGr != null)
			NextGr.SetActive (true);
		Destroy (CurrentGr);
	}
}
