/*
 * Finish plays the finish-screen sound, then shows the done effect at EffTransform.
 */
using UnityEngine;

public class FinishScreen : MonoBehaviour
{
	public SoundEffect SoundPlay;
	public EffDoneAction EffManager;
	public Transform EffTransform;

	public void Finish ()
	{
		SoundPlay.PlayAudioFinishScreen ();
		EffManager.CreatEff (EffTransform);
	}
}
