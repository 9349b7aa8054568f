/*
 * Lets the player apply skin with a dragged tool that tilts while held: HOTween turns it to z 60°
 * over 0.5 s on press (not while paused) and back to −69.3° over 1 s on release. Contact with
 * TargetMask raises its alpha by 0.007 per step; at full opacity the sound and effect play, the
 * tool stops and returns, and Next starts NextShower a second later.
 */
using UnityEngine;
using Holoville.HOTween;

public class ClearSkin : MonoBehaviour
{
	public Collider2D TargetMask;
	public DrapItem myDrap;
	public GameObject HelpInFace;
	public SoundEffect SoundPlay;
	public EffDoneAction effManager;
	public ActiveToPlay NextShower;
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	void OnMouseDown ()
	{
		if (Time.timeScale == 0)
			return;
		RotateUse ();
	}
	void OnMouseUp ()
	{
		RotateDefault (); 
	}
	void RotateUse ()
	{
	

		TweenParms myTweenParam = new TweenParms ();
		// The false argument makes the angle absolute rather than added to the current rotation.
		myTweenParam.Prop ("rotation", new Vector3 (0f, 0f, 60f), false);
		HOTween.To (transform, .5f, myTweenParam);
	}
	void RotateDefault ()
	{
	
		TweenParms myTweenParam = new TweenParms ();
		myTweenParam.Prop ("rotation", new Vector3 (0f, 0f, -69.3f), false);
		HOTween.To (transform, 1f, myTweenParam);
	}
	void OnTriggerStay2D (Collider2D other)
	{		
		if (other.Equals (TargetMask)) {
			if (HelpInFace.activeInHierarchy)
				HelpInFace.SetActive (false);
			Color myColor = other.GetComponent<SpriteRenderer> ().color;
			myColor = new Color (myColor.r, myColor.g, myColor.b, myColor.a + 0.007f);
			other.GetComponent<SpriteRenderer> ().color = myColor;
			if (myColor.a >= 1) {
				SoundPlay.PlayAudioFinishAction (); 
				effManager.CreatEff (other.transform);

				myDrap.StopMove ();
				// The shown skin stops touching, so the step ends once.
				other.enabled = false;

				RotateDefault ();
				myDrap.SetPosDefault_MoveEff (false);
				Invoke ("Next", 1f);
			}
		}
	}
	void Next ()
	{
		if (NextShower != null)
			NextShower.Active ();
	}
}
