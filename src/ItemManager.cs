using UnityEngine;

/// <summary>
/// Shows one of its items at a time; AutoChange moves on to the next, after the last the first.
/// </summary>
public class ItemManager : MonoBehaviour
{
	public GameObject[] Items;
	private int index;

	public void AutoChange ()
	{
		Items [index].SetActive (false);
		index = (index + 1) % Items.Length;
		Items [index].SetActive (true);
	}
}
