using UnityEngine;
using Xunit;

public class MakeoverStepTests : SceneTest
{
	[Fact]
	public void Steam_tap_starts_the_animation_whose_end_makes_the_squeeze_tool_playable ()
	{
		GameObject steam = null, help = null;
		SoundEffect sound = null;
		BoxCollider2D squeeze = null;
		Engine.LoadScene (() => {
			sound = Sounds ();
			help = Obj ("Help");
			steam = Obj ("Steam", 0f, 2f);
			steam.AddComponent<BoxCollider2D> ();
			Steam script = steam.AddComponent<Steam> ();
			Event (steam, 2f, "FinishSteam");
			steam.GetComponent<Animator> ().enabled = false;
			GameObject tool = Obj ("Squeeze");
			squeeze = tool.AddComponent<BoxCollider2D> ();
			squeeze.enabled = false;
			script.myHelp = help;
			script.TransformEff = steam.transform;
			script.SoundPlay = sound;
			script.effManager = Effects ();
			script.Squeeze_Acne = tool.AddComponent<ActiveToPlay> ();
		});
		Tap (0f, 2f);
		Assert.False (help.activeSelf);
		Assert.True (steam.GetComponent<Animator> ().enabled);
		Engine.Run (1.9f);
		Assert.False (squeeze.enabled);
		Engine.Run (0.2f);
		Assert.True (squeeze.enabled);
		Assert.Equal ("done", sound.audio.clip.name);
		Assert.True (sound.audio.isPlaying);
		Assert.Equal (2f, GameObject.Find ("Star(Clone)").transform.position.y);
	}
}
