/*
 * On Start, moves this object to Target's world position over TimeSroll seconds with a bouncing
 * ease-out. Target's position is read once, when the tween is made.
 */
using UnityEngine;
using Holoville.HOTween;

public class TweenScrollEff : MonoBehaviour {

	public Transform Target;
	public float TimeSroll;
 
	void Start () 
	{
		Scroll();
	}
	
	// Update is called once per frame
	void Update () 
	{
	 
	}

	public void Scroll()
	{
		TweenParms parms = new TweenParms();
		parms.Ease(EaseType.EaseOutBounce);
		parms.Prop("position", Target.position);


		HOTween.To(transform, TimeSroll, parms);
	}

}
