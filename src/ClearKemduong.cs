using UnityEngine;

/// <summary>
/// Turned on by ShowKem once the face cream is on: the cream patches that this item touches fade
/// out as in ClearMask, and once none is left the step ends.
/// </summary>
public class ClearKemduong : MonoBehaviour
{
	public DrapItem myDrap;
	public SoundEffect SoundPlay;
	public EffDoneAction effManager;
	public ActiveToPlay NextShower;
	bool Check;

	protected virtual string TagPatch {
		get { return "Kemduongmat"; }
	}

	protected virtual bool IsPatch (GameObject other)
	{
		return other.tag == TagPatch;
	}

	void Update ()
	{
		if (Check && GameObject.FindGameObjectsWithTag (TagPatch).Length == 0) {
			Check = false;
			myDrap.StopMove ();
			myDrap.SetPosDefault_MoveEff (false);
			Invoke ("Next", 1.1f);
		}
	}

	void OnTriggerStay2D (Collider2D other)
	{
		if (!IsPatch (other.gameObject))
			return;
		Check = true;
		Color myColor = other.GetComponent<SpriteRenderer> ().color;
		myColor = new Color (myColor.r, myColor.g, myColor.b, myColor.a - 0.007f);
		other.GetComponent<SpriteRenderer> ().color = myColor;
		if (myColor.a <= 0.3f) {
			Destroy (other.gameObject);
			SoundPlay.PlayAudioFinishAction ();
			effManager.CreatEff (other.transform);
		}
	}

	void Next ()
	{
		if (NextShower != null)
			NextShower.Active ();
	}
}
