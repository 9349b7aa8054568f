/*
 * Shows one whole zone B ad image as a clickable banner that opens the market page for its id.
 * ShowAds, which DialogQuit calls on enable, takes a random entry from AppInAppGetter and fetches
 * Connect, renderer and collider itself if they are still unset; HideBanner turns off renderer and
 * collider. A usable entry while connected sets sprite, id and collider; otherwise the DialogQuit
 * object switches to its offline layout.
 */
using UnityEngine;

public class AppInAppAdsZoneB : MonoBehaviour
{
	SpriteRenderer render;
	BoxCollider2D myColl;
	TestConnect Connect;
	public string linkConnect;
	public void ResetTime()
	{
				CheckShow=false;
		}
	private float TimeDelay;
	void Awake()
	{
		Connect = GameObject.Find ("LoadAdsApp").GetComponent<TestConnect> ();
		render = GetComponent<SpriteRenderer> ();
		myColl = GetComponent<BoxCollider2D> ();
	}
	float timeRun;
	bool CheckShow;
	bool GetTimeDelay;
	bool IsLoadAds;
	bool Repeat;
	public float timeCheck;
	int indexTest;
	void Update ()
	{
	}
	void GetTimeDelayGame()
	{
		if(!GetTimeDelay &&AppInAppGetter.TimeDelayImage_ZoneB>0)
		{
			TimeDelay=AppInAppGetter.TimeDelayImage_ZoneB;
			GetTimeDelay=true;
		}
	}
	public void HideBanner()
	{
		if (render == null)
						render = GetComponent<SpriteRenderer> ();
		render.enabled = false;
		if (myColl == null)
						myColl = GetComponent<BoxCollider2D> ();
		myColl.enabled = false;

	}

	public void ShowAds ()
	{
		// The collider stays off until a usable entry loads, so a click after a failed load cannot
		// open a stale id.
		if (myColl != null)
			myColl.enabled = false;
		string myLink = string.Empty;
		Sprite myImg=null;
		GameInit game=AppInAppGetter.GetGame_ZoneB();
		if(game!=null)
		{
			myLink=game.GetLink();
			myImg=game.GetImage();
		}
		if(Connect == null)
						Connect = GameObject.Find ("LoadAdsApp").GetComponent<TestConnect> ();
		if(render == null)
						render = GetComponent<SpriteRenderer> ();
		if(myColl == null)
						myColl = GetComponent<BoxCollider2D> ();


					if (Connect.Connected && myLink!=null && myLink!=string.Empty && myImg!=null) {//Load Ads done
								if (Connect.Connected) {
										render.sprite = myImg;
					myColl.enabled=true;
										linkConnect = myLink;
										render.enabled = true;
								} else {
										render.enabled = false;
								}
						} else {
					// GameObject.Find sees only active objects, so this needs an active object
					// named DialogQuit.
					GameObject.Find("DialogQuit").GetComponent<DialogQuit>().ShowOfflineLayout();
						}
				}

	void OnEnable ()
	{
	}
	void OnMouseDown ()
	{
		Application.OpenURL ("market://details?id=" + linkConnect);
	}
}
