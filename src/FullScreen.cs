using UnityEngine;

/// <summary>
/// On Main Camera: whether this scene shows the banner, asked for when the scene starts.
/// </summary>
public class FullScreen : MonoBehaviour
{
	public bool EnableBanner;

	void Start ()
	{
		if (EnableBanner)
			MyAdsManager.ShowBanner ();
	}
}
