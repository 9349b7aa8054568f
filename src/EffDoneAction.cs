using UnityEngine;

/// <summary>
/// Shows the done effect of a step where the step happened.
/// </summary>
public class EffDoneAction : MonoBehaviour
{
	public GameObject eff;

	public void CreatEff (Transform TransformEff)
	{
		if (eff != null)
			Instantiate (eff, TransformEff.position, Quaternion.identity);
	}
}
