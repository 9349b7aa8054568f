/*
 * Keeps, in static state shared by all callers, the ad entries of three zones (AC, AC end and B),
 * each an array of GameInit pairs of store id and sprite. A loader sizes each zone with a
 * SetLengthGame method, then pushes entries as image downloads finish, and the ad views read them
 * back through the GetGame methods. Lengths and push counters persist for the whole run.
 */
using UnityEngine;

[System.Serializable]
public class GameInit
{
	public string link;
	public Sprite imgShow;
	public GameInit()
	{
	}
	public GameInit(string linkNew, Sprite sprite)
	{
		link = linkNew;
		imgShow = sprite;
	}
	public string GetLink()
	{
		// ToString on a null link throws; failed downloads push string.Empty instead of null.
		return link.ToString ();
	}
	public Sprite GetImage()
	{
		return imgShow;
	}
	public void SetLink(string s)
	{
		link = s;
	}
	public void SetImage(Sprite img)
	{
		imgShow = img;
	}
	
	public void ShowInfo()
	{
	}
}
public class AppInAppGetter : MonoBehaviour {
	public static GameInit[] games_zoneB;
	public static GameInit[] games_zoneACEnd;
	public static GameInit[] games_zoneAC=null;
	public static float TimeDelayImage_ZoneAC;
	public static float TimeDelayImage_ZoneB;

	public static bool LoadAdsDone_ZoneAC;
	public static bool LoadAdsDone_ZoneB;

	public static int LengthZoneAC;
	public static int LengthZoneB;
	public static int LengthZoneACEnd;

	private static int CountGameIDPush_ZoneAC;
	private static int CountGameIDPush_ZoneACEnd;
	private static int indexGame_ZoneACEnd;

	private static int CountGameIDPush_ZoneB;

	private static int indexGame_ZoneAC;
	private static int indexGame_ZoneB;
	private static int checkForReapeat;
	private static int prevZoneUsed;

	/// <summary>
	/// This and the two setters below replace the array but keep the push counter, which wraps to
	/// slot 0 once it reaches the new length; e.g. count 1 with new length 1 sends the next push to
	/// slot 0.
	/// </summary>
	public static void SetLengthGameZoneACEnd(int length)
	{
		LengthZoneACEnd=length;
		games_zoneACEnd = new GameInit[length];
	}

	public static void SetLengthGameZoneAC(int length)
	{
		LengthZoneAC=length;
		games_zoneAC = new GameInit[length];
	}
	public static void SetLengthGameZoneB(int length)
	{
		LengthZoneB=length;
		games_zoneB = new GameInit[length];
	}
	/// <summary>
	/// Writes into the next free slot; once the array is full, writing starts again at slot 0.
	/// </summary>
	public static void PushGame_ZoneAC(string IdApp, Sprite imgAds)
	{
		if(CountGameIDPush_ZoneAC<LengthZoneAC)
		{
			games_zoneAC [CountGameIDPush_ZoneAC] = new GameInit(IdApp, imgAds);
			CountGameIDPush_ZoneAC++;
		}
		else
		{
			CountGameIDPush_ZoneAC=0;
			games_zoneAC [CountGameIDPush_ZoneAC] = new GameInit(IdApp, imgAds);
			CountGameIDPush_ZoneAC++;
		}
	}

	/// <summary>
	/// Wraps like PushGame_ZoneAC, for the zone AC end array.
	/// </summary>
	public static void PushGame_ZoneACEnd(string IdApp, Sprite imgAds)
	{
		if(CountGameIDPush_ZoneACEnd<LengthZoneACEnd)
		{
			games_zoneACEnd [CountGameIDPush_ZoneACEnd] = new GameInit(IdApp, imgAds);
			CountGameIDPush_ZoneACEnd++;
		}
		else
		{
			CountGameIDPush_ZoneACEnd=0;
			games_zoneACEnd [CountGameIDPush_ZoneACEnd] = new GameInit(IdApp, imgAds);
			CountGameIDPush_ZoneACEnd++;
		}
	}
	public static GameInit GetGame_ZoneACEnd()
	{
		// Returns slot 0, which holds null until the first push lands.
		return games_zoneACEnd [0];
	}

	public static void PushGame_ZoneB(string IdApp, Sprite imgAds)
	{
		if(CountGameIDPush_ZoneB<LengthZoneB)
		{
			games_zoneB [CountGameIDPush_ZoneB] = new GameInit(IdApp, imgAds);
			CountGameIDPush_ZoneB++;
		}
		else
		{
			CountGameIDPush_ZoneB=0;
			games_zoneB [CountGameIDPush_ZoneB] = new GameInit(IdApp, imgAds);
			CountGameIDPush_ZoneB++;
		}
	}
	
	public static GameInit GetGame_ZoneAC()
	{
		// An empty zone gives null, which the ad views treat as nothing to show.
		if(LengthZoneAC==0)
		return null;
		return games_zoneAC [0];
	}
	public static GameInit GetGame_ZoneB()
	{
		if(LengthZoneB==0)
			return null;
		// Integer Random.Range excludes the upper bound, so picks are 0–3 and the zone needs at
		// least four slots. Every second call redraws from 0–2 until the pick differs from
		// prevZoneUsed, which the other calls record; with paired calls, as DialogQuit.OnEnable
		// makes, the second banner avoids the first's index. E.g. first call picks 3, second picks
		// 3 and is redrawn to 0, 1 or 2.
		indexGame_ZoneB= Random.Range(0, 4);
		checkForReapeat++;
		if (checkForReapeat == 2) {
			checkForReapeat = 0;
			while (indexGame_ZoneB == prevZoneUsed) {
				indexGame_ZoneB= Random.Range(0, 3);
			}
		}
		else
		{
			prevZoneUsed=indexGame_ZoneB;
		}

		return games_zoneB [indexGame_ZoneB];
	}
	
}
