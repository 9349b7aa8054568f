/*
 * Quit dialog with an online layout (bg1, rate button, frames, yes1/no1 and two zone B banners)
 * and an offline one (bg2, yes2/no2). Awake and every OnEnable pick the layout from
 * TestConnect.Connected on the LoadAdsApp object; when online, OnEnable loads both banners, and
 * when offline it hides and deactivates them. A banner that fails to load calls ShowOfflineLayout.
 * QuitGame and ContinueGame both restore time scale 1 and unpause audio before leaving.
 */
using UnityEngine;

public class DialogQuit : MonoBehaviour {
	public GameObject rateButt;
	public GameObject bg1;
	public GameObject bg2;
	public GameObject frames;
	public GameObject no1;
	public GameObject no2;
	public GameObject yes1;
	public GameObject yes2;
	public GameObject img1;
	public GameObject img2;
	TestConnect Connect;
	public static string myURL ="com.example.makeovergame";

	// Use this for initialization
	void Start () {
		
	}
	
	void Awake()
	{
		Connect = GameObject.Find ("LoadAdsApp").GetComponent<TestConnect> ();
		if(Connect.Connected)
		{
			bg2.SetActive(false);
			bg1.SetActive(true);
			rateButt.SetActive(true);
			frames.SetActive(true);
			no1.SetActive(true);
			yes1.SetActive(true);
			no2.SetActive(false);
			yes2.SetActive(false);
			img1.SetActive(true);
			img2.SetActive(true);
		}
		else
		{
			rateButt.SetActive(false);
			bg1.SetActive(false);
			bg2.SetActive(true);
			frames.SetActive(false);
			no1.SetActive(false);
			yes1.SetActive(false);
			no2.SetActive(true);
			yes2.SetActive(true);
			img1.SetActive(false);
			img2.SetActive(false);
		}
	}
	void OnEnable()
	{
		// Rechecked on each showing, since the connection may change after Awake.
		if(Connect.Connected)
		{
			bg2.SetActive(false);
			bg1.SetActive(true);
			rateButt.SetActive(true);
			frames.SetActive(true);
			no1.SetActive(true);
			yes1.SetActive(true);
			no2.SetActive(false);
			yes2.SetActive(false);
			img1.SetActive(true);
			img2.SetActive(true);

			// The banner objects are activated above before ShowAds runs; each takes a random zone
			// B entry.
			img1.GetComponent<AppInAppAdsZoneB>().ShowAds();
			img2.GetComponent<AppInAppAdsZoneB>().ShowAds();
		}
		else
		{
			rateButt.SetActive(false);
			bg1.SetActive(false);
			bg2.SetActive(true);
			frames.SetActive(false);
			no1.SetActive(false);
			yes1.SetActive(false);
			no2.SetActive(true);
			yes2.SetActive(true);
			if(img1.activeSelf)
			{
				img1.GetComponent<AppInAppAdsZoneB>().HideBanner();
			}

			if(img2.activeSelf)
			{
				img2.GetComponent<AppInAppAdsZoneB>().HideBanner();
			}
			img1.SetActive(false);
			img2.SetActive(false);
		}
	}

	public void ShowOfflineLayout()
	{
		// Only buttons and backgrounds switch; img1 and img2 keep their current state.
		rateButt.SetActive(false);
		bg1.SetActive(false);
		bg2.SetActive(true);
		frames.SetActive(false);
		no1.SetActive(false);
		yes1.SetActive(false);
		no2.SetActive(true);
		yes2.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void QuitGame ()
	{
		AudioListener.pause = false;
		Time.timeScale = 1;
		Application.Quit ();
	}
	
	public void ContinueGame ()
	{
		AudioListener.pause = false;
		Time.timeScale = 1;
		// Needs an active object named Main Camera with FullScreen; the banner returns only when
		// its flag allows it.
		if(GameObject.Find ("Main Camera").GetComponent<FullScreen>().EnableBanner)
			MyAdsManager.ShowBanner();
		gameObject.SetActive (false);
	}
	public void MoreGame ()
	{
		Application.OpenURL ("market://details?id=" + myURL);
	}
	public void OtherGame ()
	{
	}
}
