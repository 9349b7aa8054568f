/*
 * Relays Change to AutoChange on the assigned ItemManager.
 */
using UnityEngine;

public class ChangeItem : MonoBehaviour
{
	public ItemManager item;
	void Start ()
	{

	}

	void Update ()
	{
	
	}
	void Change ()
	{
		item.AutoChange ();
	}
}
