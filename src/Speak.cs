using UnityEngine;

public class Speak : MonoBehaviour {

	public GameObject SpeakOJ;

	// Use this for initialization
	void Start () 
	{
	 
	}
	
	// Update is called once per frame
	void Update () 
	{
	 
	}

	/// <summary>
	/// Only activates SpeakOJ, which handles its own speech.
	/// </summary>
	void PlaySound()
	{
		SpeakOJ.SetActive(true);
	}
}
