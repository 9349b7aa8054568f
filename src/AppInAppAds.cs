/*
 * Shows one quarter of a zone AC ad image (zone AC end when isFirst is false), stepping to the
 * next quarter each second, and opens the market page for the matching id on click. Awake finds
 * TestConnect on LoadAdsApp and repeats ShowAds every second. When connected and the entry has
 * both link and image, ShowAds cuts the sprite and picks the id; Update blanks the banner once the
 * connection is lost.
 */
using UnityEngine;

public class AppInAppAds : MonoBehaviour
{
	SpriteRenderer render;
	BoxCollider2D myColl;
	public SpriteRenderer renderBG;
	TestConnect Connect;
	public string linkConnect;
	public bool isFirst;
	public void ResetTime()
	{
				timeRun = 0;
		}
	private float TimeDelay;
	private int numberToshow;
	private void Awake()
	{
		if (GameObject.Find ("LoadAdsApp") != null)
						Connect = GameObject.Find ("LoadAdsApp").GetComponent<TestConnect> ();
		render = GetComponent<SpriteRenderer> ();
		myColl = GetComponent<BoxCollider2D> ();
		InvokeRepeating ("ShowAds", 0, 1f);
	}
	float timeRun;
	bool GetTimeDelay;
	bool IsLoadAds;
	void Update ()
	{
	if(!Connect.Connected &&render.sprite!=null)
		{
			render.sprite=null;
			myColl.enabled=false;
			renderBG.enabled=false;
		}
	else
		{
			}
	}
	void GetTimeDelayGame()
	{
		if(!GetTimeDelay &&AppInAppGetter.TimeDelayImage_ZoneAC>0)
		{
			TimeDelay=AppInAppGetter.TimeDelayImage_ZoneAC;
			GetTimeDelay=true;
		}
	}
	void  ShowAds ()
	{
		if(!IsLoadAds)
		{
			string myLink = string.Empty;
		Sprite myImg=null;
			GameInit game;
			if(isFirst)
		 game=AppInAppGetter.GetGame_ZoneAC();
			else
			 game=AppInAppGetter.GetGame_ZoneACEnd();
		if(game!=null)
		{
			myLink=game.GetLink();
			myImg=game.GetImage();
		}
		// numberToshow runs 1, 2, 3, 4, 1, … because it is reset to 1 on reaching 5.
		if (Connect.Connected && myLink!=null && myLink!=string.Empty && myImg!=null) {//Load Ads done
			renderBG.enabled=true;
			numberToshow++;
			if(numberToshow==5)
			{
				numberToshow=1;
			}
			Texture2D mytex=myImg.texture;
			// The link needs at least four comma-separated ids. Sprite rects are pixel rects with
			// the origin at bottom-left, so a 256×256 image at step 2 uses Rect(128,0,128,128),
			// the bottom-right quarter, with split[3]; the ids therefore run top-left, top-right,
			// bottom-left, bottom-right.
			string[] split=myLink.Split(new string[]{","}, System.StringSplitOptions.None);
			if(numberToshow==1)
			{
				render.sprite=Sprite.Create(mytex,new Rect(0,0, mytex.width/2,mytex.height/2), new Vector2(0.5f, 0.5f)); 
				linkConnect=split[2];
			}
			else if(numberToshow==2)
			{
				render.sprite=Sprite.Create(mytex,new Rect( mytex.width/2,0, mytex.width/2,mytex.height/2), new Vector2(0.5f, 0.5f));
				linkConnect=split[3];
			}
			else if(numberToshow==3)
			{
				render.sprite=Sprite.Create(mytex,new Rect(0f,mytex.height/2, mytex.width/2,mytex.height/2), new Vector2(0.5f, 0.5f));
				linkConnect=split[0];
			}
			else if(numberToshow==4)
			{
				render.sprite=Sprite.Create(mytex,new Rect( mytex.width/2,mytex.height/2, mytex.width/2,mytex.height/2), new Vector2(0.5f, 0.5f));
				linkConnect=split[1];
			}
			
			myColl.enabled=true;
		}
	}

}
		void LoadRepeat ()
		{
				IsLoadAds = false;
				ShowAds ();
		}
	void OnMouseDown ()
	{
		Application.OpenURL ("market://details?id=" + linkConnect);
	}
}
