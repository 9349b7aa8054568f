/*
 * Pages a panel left and right by horizontal swipe. A press starting at world y of -2.5 or lower
 * arms the swipe. On release, a rightward move goes back a page and a leftward one goes forward.
 * Each page change tweens PanelChildren's x to the matching entry of Position_x_ForPanelChil in
 * 0.5 seconds.
 */
using UnityEngine;
using Holoville.HOTween;

public class UIScroolling : MonoBehaviour {

    public Transform PanelChildren;
	public float[] Position_x_ForPanelChil;

	private Vector3 BeginTouch;
	private Vector3 EndTouch;

	private bool EnableDrag;

	/// <summary>
	/// Current page, starting at 0; the guards keep it between 0 and Length - 1, so a swipe past
	/// either end does nothing.
	/// </summary>
	private int index;

	// Use this for initialization
	void Start () 
	{
	 
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (Time.timeScale == 0)
        {
            return;
        }

		if(Input.GetMouseButtonDown(0))
		{
            BeginTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if(BeginTouch.y <= -2.5f)
			{
				EnableDrag = true;
			}
			else
			{
				EnableDrag = false;
			}
		}

		// A release with too short a swipe leaves EnableDrag set until the next press arms or
		// clears it again.
		if(EnableDrag)
		{
			if(Input.GetMouseButtonUp(0))
			{
                EndTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					// A swipe needs at least 0.5 world units of horizontal travel; a shorter one
					// changes no page.
					if(EndTouch.x - BeginTouch.x >= 0.5f)
					{
						EnableDrag = false;
						BackGroupInScreen();
					}
					else if(EndTouch.x - BeginTouch.x <= -0.5f)
					{
						EnableDrag = false;
						NextGroupInScreen();
					}
			}
		}
	}

	void NextGroupInScreen()
	{
		if(index >= 0 && index < Position_x_ForPanelChil.Length - 1)
		{
			index++;
            TweenParms parms = new TweenParms();
            parms.Prop("position", new Vector3(Position_x_ForPanelChil[index], PanelChildren.position.y, PanelChildren.position.z));

			parms.Ease(EaseType.Linear);
			HOTween.To(PanelChildren, 0.5f, parms);
        }
	}
	
	void BackGroupInScreen()
	{
		if(index > 0 && index <= Position_x_ForPanelChil.Length - 1)
		{
			index--;
			TweenParms parms = new TweenParms();
			parms.Prop("position", new Vector3(Position_x_ForPanelChil[index], PanelChildren.position.y, PanelChildren.position.z));
			
			parms.Ease(EaseType.Linear);
			HOTween.To(PanelChildren, 0.5f, parms);
		}
	}
}
