using UnityEngine;

/// <summary>
/// The same for the body lotion's three patches, which keep their names for this.
/// </summary>
public class ClearKemduongthe : ClearKemduong
{
	protected override string TagPatch {
		get { return "Kemduongthe"; }
	}

	protected override bool IsPatch (GameObject other)
	{
		for (int i = 1; i <= 3; i++)
			if (other.name == "Kemduongthe" + i)
				return true;
		return false;
	}
}
