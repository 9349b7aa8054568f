/*
 * Sends the game to the Map level whenever LoadMap is called.
 */
using UnityEngine;

public class ButtonControl : MonoBehaviour
{
	public void LoadMap ()
	{
		Application.LoadLevel ("Map");
	}
}
