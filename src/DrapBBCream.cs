using UnityEngine;

/// <summary>
/// The BB-cream item in the GUI: dragged like the other tools, it is used once.
/// </summary>
public class DrapBBCream : DrapItem
{
	public void Done ()
	{
		SetPosDefault_NotMoveEff ();
		collider2D.enabled = false;
	}
}
