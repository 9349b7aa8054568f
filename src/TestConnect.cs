using UnityEngine;
using System.Collections;

/// <summary>
/// On LoadAdsApp: whether the ad server answers, asked again from time to time since the
/// connection can come and go. The first answer starts the ad loader, once.
/// </summary>
public class TestConnect : MonoBehaviour
{
	public string LinkCheck;
	public bool Connected;
	private bool LoaderStarted;

	void Start ()
	{
		InvokeRepeating ("Check", 0, 10f);
	}

	void Check ()
	{
		StartCoroutine (WaitForCheck (new WWW (LinkCheck)));
	}

	IEnumerator WaitForCheck (WWW www)
	{
		yield return www;
		Connected = www.error == null;
		if (Connected && !LoaderStarted) {
			LoaderStarted = true;
			GetComponent<LoadAdsInApp> ().RequestFromServer ();
		}
	}
}
