using UnityEngine;

/// <summary>
/// The item of a later step waits with its collider off, so it cannot be touched until the step
/// before it is done.
/// </summary>
public class ActiveToPlay : MonoBehaviour
{
	public void Active ()
	{
		collider2D.enabled = true;
	}
}
