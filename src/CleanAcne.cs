/*
 * Wipes one named target off the face with a dragged item: during contact its alpha falls until it
 * is destroyed with sound and effect, then Update sends the item home and, 1.1 s later, Next
 * activates the next group and destroys the current one.
 */
using UnityEngine;

public class CleanAcne : MonoBehaviour
{
	public string NameTarget;
	public DrapItem myDrap;
	public SoundEffect SoundPlay;
	public EffDoneAction EffManager;
	public GameObject NextGr;
	public GameObject CurrentGr;
	bool Check;
	void Start ()
	{
	
	}

	void Update ()
	{
		// Destroy takes effect at frame end, so Find fails from the next frame; clearing Check
		// makes this block run once.
		if (Check)
		if (GameObject.Find (NameTarget) == null) {
			Check=false;
			myDrap.StopMove ();
			myDrap.SetPosDefault_MoveEff (false);
			Invoke ("Next", 1.1f);
		}
	}
	void OnTriggerStay2D (Collider2D other)
	{		
	
		if (other.gameObject.name == NameTarget) {
			Check=true;
			Color myColor = other.GetComponent<SpriteRenderer> ().color;
			// Alpha drops 0.01 per physics step of contact, so about 70 steps take an opaque
			// target down to 0.3.
			myColor = new Color (myColor.r, myColor.g, myColor.b, myColor.a - 0.01f);
			other.GetComponent<SpriteRenderer> ().color = myColor;
			if (myColor.a <= 0.3f) {
				SoundPlay.PlayAudioFinishAction (); 
				EffManager.CreatEff (other.transform);
				Destroy (other.gameObject);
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
