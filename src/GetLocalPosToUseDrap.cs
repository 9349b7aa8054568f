using UnityEngine;

/// <summary>
/// The faucet's animation brings it into place; from then on that place is the home its drag
/// returns to.
/// </summary>
public class GetLocalPosToUseDrap : MonoBehaviour
{
	public void GetLocal ()
	{
		GetComponent<TweenManager> ().SavePositionDefault ();
	}
}
