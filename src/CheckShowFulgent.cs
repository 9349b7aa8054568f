/*
 * Ties the Fulgent object's visibility to the ShowFulgent preference: Start applies it, and
 * ShowFulgen flips the stored 0/1 and the object together.
 */
using UnityEngine;

public class CheckShowFulgent : MonoBehaviour
{
	public GameObject Fulgent;

	void Start ()
	{
		if (PlayerPrefs.GetInt ("ShowFulgent") == 1) {
			Fulgent.SetActive (true);
		} else {
			Fulgent.SetActive (false);
		
		}
	}

	void Update ()
	{
	
	}

	void ShowFulgen ()
	{
		if (PlayerPrefs.GetInt ("ShowFulgent") == 1) {
			PlayerPrefs.SetInt ("ShowFulgent", 0);
			Fulgent.SetActive (false);
				
		} else if (PlayerPrefs.GetInt ("ShowFulgent") == 0) {
			
			PlayerPrefs.SetInt ("ShowFulgent", 1);
			Fulgent.SetActive (true);
			
		}
	}
}
