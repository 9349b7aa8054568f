/*
 * Loads the in-app ad list and feeds it into AppInAppGetter, surviving scene changes.
 * RequestFromServer downloads LinkServer; on success ParseJsonData splits the text into zone
 * entries, sizes each zone and starts one image download per entry. Each finished download pushes
 * its id and a full-size sprite into the zone's next slot, and a failed one pushes an empty id and
 * a null sprite. Nothing is pushed if the list request itself fails.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class LoadAdsInApp : MonoBehaviour
{
	public string LinkServer;
	private string JsonData;
	private float TimeRequest;
	private float timeRun;
	private bool Requested;
	private string GooglePlayID;
	private string ImageLink;
	
	private bool IsRequest;
	private bool CountTime;
	
	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
	}

	void Update ()
	{
	}
	private string linkID;
	private string linkImg;
	string[] ListDatagame;
	string[] ListDatagameEnd;

	private string linkIDEnd;
	private string linkImgEnd;
	private int indexGame;
	public void RequestFromServer()
								{
										WWW www = new WWW(LinkServer);
										StartCoroutine(WaitForRequestData(www));
								}
	IEnumerator WaitForRequestData(WWW www)
								{
										yield return www;
										// check for errors
										if (www.error == null)
										{
												JsonData=www.text;
												ParseJsonData ();
										}
								}

	/// <summary>
	/// The server's entries are in the loader's own ids###image form, separated by '|': the first
	/// is zone AC, the second zone AC end, the rest zone B.
	/// </summary>
	void ParseJsonData ()
	{
		string[] entries = JsonData.Split ('|');
		string[] tempData = entries [0].Split (new string[] { "###" }, System.StringSplitOptions.None);
		ParseDataServer (tempData [0], tempData [1]);
		tempData = entries [1].Split (new string[] { "###" }, System.StringSplitOptions.None);
		ParseDataServerEnd (tempData [0], tempData [1]);
		// Entries after the second are zone B, e.g. six entries give a length of 4. Slots fill in
		// completion order, not server order, because each push takes the next free slot.
		AppInAppGetter.SetLengthGameZoneB (entries.Length - 2);
		for (int i = 2; i < entries.Length; i++) {
			tempData = entries [i].Split (new string[] { "###" }, System.StringSplitOptions.None);
			// Each entry's first '###' half is the id and the second the image URL; all zone B
			// downloads run at once.
			StartCoroutine (WaitForGetImageZoneB (tempData [0], new WWW (tempData [1])));
		}
	}

	IEnumerator WaitForGetImageZoneB (string id, WWW www)
	{
		yield return www;
		if (www.error == null) {
			Texture2D tex = www.texture;
			AppInAppGetter.PushGame_ZoneB (id, Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f)));
		} else {
			// As for zone AC, a failed image still takes its slot, empty.
			AppInAppGetter.PushGame_ZoneB (string.Empty, null);
		}
	}
	
	IEnumerator WaitForGetImage(WWW www)
				{
									yield return www;
									// check for errors
									if (www.error == null)
									{
										Texture2D  tex = www.texture;
										Sprite mySprite = Sprite.Create(tex,new Rect(0,0, tex.width,tex.height), new Vector2(0.5f, 0.5f));
										
										// linkID is read when the download ends, so it pairs with
										// whatever ParseDataGame last set.
										AppInAppGetter.PushGame_ZoneAC(linkID, mySprite);
											
									}
										else
										{
										AppInAppGetter.PushGame_ZoneAC(string.Empty, null);
									}
				}
	public void ParseDataServerEnd(string gifID1, string gifimg1)
	{
		// The trailing '|' makes Split return two elements, 'id###img' and an empty string, so the
		// zone length becomes 2 while only element 0 is fetched.
		string newData = gifID1 + "###" + gifimg1+ "|";
		
		ListDatagameEnd = newData.Split ('|');
		
		AppInAppGetter.SetLengthGameZoneACEnd (ListDatagameEnd.Length);
		ParseDataGameEnd ();
	}
	public void ParseDataGameEnd ()
	{
		string[] tempData = ListDatagameEnd[0].Split (new string[] { "###" }, System.StringSplitOptions.None);
		linkIDEnd = tempData [0];
		linkImgEnd = tempData [1];
		WWW www = new WWW(tempData [1]);
		
		StartCoroutine(WaitForGetImageEnd(www));
	}

	IEnumerator WaitForGetImageEnd(WWW www)
	{
		yield return www;
		// check for errors
		if (www.error == null)
		{
			Texture2D  tex = www.texture;
			Sprite mySprite = Sprite.Create(tex,new Rect(0,0, tex.width,tex.height), new Vector2(0.5f, 0.5f));
			
			// linkIDEnd, like linkID, is read at completion.
			AppInAppGetter.PushGame_ZoneACEnd(linkIDEnd, mySprite);
			
		}
		else
		{
			AppInAppGetter.PushGame_ZoneACEnd(string.Empty, null);
		}
	}

	public void ParseDataServer(string gifID1, string gifimg1)
	{
		AppInAppGetter.TimeDelayImage_ZoneAC=2;
		string newData = gifID1 + "###" + gifimg1+ "|";
		
		// Same trailing-'|' split as the end zone: length 2, one entry loaded.
		ListDatagame = newData.Split ('|');
		
		AppInAppGetter.SetLengthGameZoneAC (ListDatagame.Length);
		ParseDataGame ();
	}
	public void ParseDataGame ()
				{
		// indexGame is not reset, so successive calls read entries 0, 1 and onward;
		// ParseDataServer calls this once.
		string[] tempData = ListDatagame[indexGame].Split (new string[] { "###" }, System.StringSplitOptions.None);
						linkID = tempData [0];
						linkImg = tempData [1];
		indexGame++;
		WWW www = new WWW(tempData [1]);
		
					StartCoroutine(WaitForGetImage(www));
				}

}
