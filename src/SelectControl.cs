/*
 * Each Play method stores the chosen character in PlayerPrefs TypeChar (Rachel 0, Cady 1, Hana 2)
 * and then loads the map through control.
 */
using UnityEngine;

public class SelectControl : MonoBehaviour {

	public ButtonControl control;


	void Start() 
	{
	}

	void Update () 
	{

	}

	void PlayCady()
	{
		PlayerPrefs.SetInt("TypeChar",1);
		control.LoadMap();
	}

	void PlayHana()
	{
		PlayerPrefs.SetInt("TypeChar",2);
		control.LoadMap();
	}

	void PlayRachel()
	{
		PlayerPrefs.SetInt("TypeChar",0);
		control.LoadMap();
	}
}
