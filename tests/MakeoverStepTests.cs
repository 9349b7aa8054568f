/*
 * Each test drives one makeover step the way a player would and checks what the game's components
 * do in response. Helpers from the base class build each step's objects, wire their fields by
 * hand, and add animation events to stand in for clips. Pointer drags and timed runs of the engine
 * then push the step forward. A step shows it is finished in one of three ways: it activates the
 * next group, it enables the next tool's collider, or it destroys the objects it used up. So most
 * assertions are placed just before and just after a timed boundary.
 */
using UnityEngine;
using Xunit;

/// <summary>Objects whose Awake reads no wired field are built as they go, without LoadScene.</summary>
public class MakeoverStepTests : SceneTest
{
	/// <summary>
	/// Gets or adds the next tool's collider and switches it off. Several tests treat that collider
	/// becoming enabled again as the sign that the previous step handed control on.
	/// </summary>
	static BoxCollider2D Waiting (GameObject next)
	{
		BoxCollider2D collider = next.GetComponent<BoxCollider2D> () ?? next.AddComponent<BoxCollider2D> ();
		collider.enabled = false;
		return collider;
	}

	[Fact]
	public void Steam_tap_starts_the_animation_whose_end_makes_the_squeeze_tool_playable ()
	{
		// The steam object sits at y 2, so the tap at (0, 2) lands on its collider. The later
		// check that the star clone is at y 2 shows the effect appears at TransformEff.
		GameObject steam = Obj ("Steam", 0f, 2f), help = Obj ("Help"), tool = Obj ("Squeeze");
		steam.AddComponent<BoxCollider2D> ();
		Steam script = steam.AddComponent<Steam> ();
		Event (steam, 2f, "FinishSteam");
		// The animator starts disabled, so the tap is what starts it. The paused-game test in
		// ScreenTests checks that it stays disabled when the tap is ignored.
		steam.GetComponent<Animator> ().enabled = false;
		BoxCollider2D squeeze = Waiting (tool);
		script.myHelp = help;
		script.TransformEff = steam.transform;
		script.SoundPlay = Sounds ();
		script.effManager = Effects ();
		script.Squeeze_Acne = tool.AddComponent<ActiveToPlay> ();
		Tap (0f, 2f);
		Assert.False (help.activeSelf);
		// FinishSteam fires at 2 s. At 1.9 s the squeeze collider must still be off, and after
		// another 0.2 s (2.1 s in total) it must be on.
		Engine.Run (1.9f);
		Assert.False (squeeze.enabled);
		Engine.Run (0.2f);
		Assert.True (squeeze.enabled);
		Assert.True (script.SoundPlay.audio.isPlaying);
		Assert.Equal (2f, GameObject.Find ("Star(Clone)").transform.position.y);
	}

	[Fact]
	public void Squeezing_fades_the_acne_under_the_tool_removes_it_sends_the_tool_home_and_opens_the_next_group ()
	{
		CleanAcne tool = Tool<CleanAcne> ("Squeeze", -3f, 0f);
		GameObject group = Obj ("Group1"), next = Obj ("Group2");
		// The acne is 1 unit wide at x 2 and starts fully opaque. The tool is dropped onto it at
		// (2, 0).
		GameObject acne = Patch ("Acne1", 2f, 0f, 1f, 1f);
		acne.transform.parent = group.transform;
		next.SetActive (false);
		tool.NameTarget = "Acne1";
		tool.myDrap = tool.GetComponent<DrapItem> ();
		tool.SoundPlay = Sounds ();
		tool.EffManager = Effects ();
		tool.NextGr = next;
		tool.CurrentGr = group;
		// Drag holds the press without releasing it. So the fading, the removal and the tool's
		// trip home all happen while the pointer is still down.
		Drag (-3f, 0f, 2f, 0f, 0.5f);
		// After 0.5 s on the acne, the alpha has fallen from 1 into 0.7–0.85.
		Assert.InRange (Alpha (acne), 0.7f, 0.85f);
		Engine.Run (1f);
		Assert.True (acne == null);
		// The tool is back at -3 by 1.5 s, but the next group only becomes active after a further
		// 0.7 s. The current group is destroyed at that point.
		Engine.Run (0.5f);
		Assert.Equal (-3f, tool.transform.position.x);
		Assert.False (next.activeSelf);
		Engine.Run (0.7f);
		Assert.True (next.activeSelf);
		Assert.True (group == null);
	}

	[Fact]
	public void Cleanser_goes_home_off_the_face_and_dropped_on_it_runs_its_action_then_returns_to_the_bar ()
	{
		DrapItem cleanser = Tool<DrapItem> ("Cleanser", -3f, -3f);
		GameObject action = Obj ("CleanserAction"), shower = Obj ("Shower", 3f, 3f);
		GameObject[] bubbles = { Obj ("Bubble1"), Obj ("Bubble2") };
		action.SetActive (false);
		bubbles [0].SetActive (false);
		bubbles [1].SetActive (false);
		// The face collider is 3 units square at the origin, so it spans x -1.5 to 1.5. The first
		// drop at x 3 misses it and the second, at x 0.5, hits it.
		cleanser.TargetDrop = Patch ("Face", 0f, 0f, 1f, 3f).GetComponent<Collider2D> ();
		cleanser.ActionObject = action;
		Action_Cleanser script = action.AddComponent<Action_Cleanser> ();
		Event (action, 0.5f, "ShowBubble");
		Event (action, 1f, "ShowBubble");
		Event (action, 1.5f, "FinishAction");
		BoxCollider2D next = Waiting (shower);
		script.Bubbles = bubbles;
		script.CleanserInBar = cleanser.gameObject;
		script.NextShower = shower.AddComponent<ActiveToPlay> ();
		script.SoundPlay = Sounds ();
		script.EffManager = Effects ();
		script.EffTransform = cleanser.TargetDrop.transform;
		Drag (-3f, -3f, 3f, 0f, 0.1f);
		Release ();
		// After a missed drop the tool returns home within 0.4 s, which is longer than its 0.3 s
		// move time. The action object stays inactive.
		Engine.Run (0.4f);
		Assert.False (action.activeSelf);
		Assert.Equal (-3f, cleanser.transform.position.x);

		Drag (-3f, -3f, 0.5f, 0f, 0.1f);
		Release ();
		// A hit hides the bar tool at once and starts the action. Its events show bubble 1 at 0.5
		// s and bubble 2 at 1.0 s, and FinishAction at 1.5 s destroys the action and restores the
		// cleanser at home.
		Assert.False (cleanser.gameObject.activeSelf);
		Engine.Run (0.6f);
		Assert.True (bubbles [0].activeSelf);
		Assert.False (bubbles [1].activeSelf);
		Engine.Run (1f);
		Assert.True (bubbles [1].activeSelf);
		Assert.True (action == null);
		Assert.True (cleanser.gameObject.activeSelf);
		Assert.Equal (-3f, cleanser.transform.position.x);
		// Enabling the shower's collider is the hand-off to the next tool.
		Assert.True (next.enabled);
	}

	[Fact]
	public void Faucet_becomes_playable_where_its_animation_left_it_runs_water_while_held_and_the_soap_shrinks_away ()
	{
		Voisen voisen = Tool<Voisen> ("Faucet", 6f, 0f);
		GameObject faucet = voisen.gameObject, water = Obj ("Water"), soap = Obj ("Soap");
		// The faucet starts unplayable. ActiveVoisen at 1 s makes it playable.
		Waiting (faucet);
		faucet.AddComponent<GetLocalPosToUseDrap> ();
		faucet.AddComponent<ActiveToPlay> ();
		Event (faucet, 1f, "ActiveVoisen");
		water.SetActive (false);
		voisen.effWater = water;
		voisen.audio_xanuoc = Clip ("water", 0.5f);
		SoapDestroy soapDestroy = soap.AddComponent<SoapDestroy> ();
		Engine.Run (0.5f);
		// The faucet is moved to x 2 between 0.5 s and 1.1 s, before the event fires. The final
		// check that it returns to x 2, not 6, shows that its home is taken from where it stands
		// at that moment.
		faucet.transform.position = new Vector3 (2f, 0f, 0f);
		Engine.Run (0.6f);
		Drag (2f, 0f, 0f, 1f, 1f);
		Assert.True (water.activeSelf);
		Assert.True (voisen.audio.isPlaying);
		Release ();
		Assert.False (water.activeSelf);
		Assert.False (voisen.audio.isPlaying);
		Engine.Run (0.4f);
		Assert.Equal (2f, faucet.transform.position.x);

		// The flag is set again before each pair of steps. After 38 iterations the scale is 0.62,
		// which fixes the shrink at 0.01 per iteration: 1 − 38 × 0.01 = 0.62.
		for (int frame = 0; frame < 38; frame++) {
			soapDestroy.IsDestroy = true;
			Engine.Step ();
			Engine.Step ();
		}
		Assert.Equal (0.62f, soap.transform.localScale.x, 3);
		// Three more flagged single steps are enough for the soap to be destroyed.
		for (int frame = 0; frame < 3; frame++) {
			soapDestroy.IsDestroy = true;
			Engine.Step ();
		}
		Assert.True (soap == null);
	}

	[Fact]
	public void Mask_fades_under_the_tool_then_is_removed_and_the_next_group_opens ()
	{
		ClearMask tool = Tool<ClearMask> ("Towel", -3f, 0f);
		GameObject mask = Patch ("Mask", 0f, 0f, 1f, 2f), help = Obj ("HelpMask"), group = Obj ("MaskGroup"), next = Obj ("SkinGroup");
		next.SetActive (false);
		tool.NameTargetMask = "Mask";
		tool.myDrap = tool.GetComponent<DrapItem> ();
		tool.HelpInFace = help;
		tool.SoundPlay = Sounds ();
		tool.effManager = Effects ();
		tool.NextGr = next;
		tool.CurrentGr = group;
		// The tool is held on the mask for 1 s. The mask's alpha falls from 1 into 0.6–0.7, and
		// the face hint is hidden.
		Drag (-3f, 0f, 0f, 0f, 1f);
		Assert.False (help.activeSelf);
		Assert.InRange (Alpha (mask), 0.6f, 0.7f);
		// The mask is gone after a further 1.1 s. After 1.2 s more the tool is home, the next
		// group is active and the current group is destroyed.
		Engine.Run (1.1f);
		Assert.True (mask == null);
		Engine.Run (1.2f);
		Assert.Equal (-3f, tool.transform.position.x);
		Assert.True (next.activeSelf);
		Assert.True (group == null);
	}

	[Fact]
	public void Skin_tool_tilts_while_pressed_fades_the_skin_in_then_goes_home_and_opens_the_next_step ()
	{
		ClearSkin tool = Tool<ClearSkin> ("Sponge", -3f, 0f);
		// The skin starts fully transparent (alpha 0) and is faded in.
		GameObject skin = Patch ("Skin", 0f, 0f, 0f, 2f), lotion = Obj ("Lotion", 3f, 3f);
		BoxCollider2D next = Waiting (lotion);
		tool.TargetMask = skin.GetComponent<Collider2D> ();
		tool.myDrap = tool.GetComponent<DrapItem> ();
		tool.HelpInFace = Obj ("HelpSkin");
		tool.SoundPlay = Sounds ();
		tool.effManager = Effects ();
		tool.effManager.eff.tag = "Respawn";
		tool.NextShower = lotion.AddComponent<ActiveToPlay> ();
		Drag (-3f, 0f, 0f, 0f, 0.6f);
		// While pressed on the skin, the tool is tilted to 60 degrees.
		Assert.Equal (60f, tool.transform.rotation.eulerAngles.z);
		// By 2.5 s the skin is fully opaque, but the lotion is still locked. It unlocks 1.2 s
		// later, when the tool is home with a rotation reading of -69.3 degrees.
		Engine.Run (2.5f);
		Assert.True (Alpha (skin) >= 1f);
		Assert.False (next.enabled);
		Engine.Run (1.2f);
		Assert.True (next.enabled);
		Assert.Single (GameObject.FindGameObjectsWithTag ("Respawn"));
		Assert.Equal (-69.3f, tool.transform.rotation.eulerAngles.z, 3);
		Assert.Equal (-3f, tool.transform.position.x);
	}

	[Fact]
	public void Face_cream_fills_the_four_patches_then_the_next_item_clears_them ()
	{
		// A default sound object named BGScreen exists before the tools are built. The cream is
		// given no SoundPlay of its own.
		Sounds ();
		ShowKem cream = Tool<ShowKem> ("Cream", -3f, 0f);
		ClearKemduong towel = Tool<ClearKemduong> ("Towel", 3f, 0f);
		towel.enabled = false;
		Waiting (towel.gameObject);
		towel.gameObject.AddComponent<ActiveToPlay> ();
		GameObject[] helps = { Obj ("Help1"), Obj ("Help2"), Obj ("Help3"), Obj ("Help4") };
		// The four patches are 0.3 units wide at x 0.1 to 0.4, all transparent. The drop at x 0.2
		// overlaps the patches.
		for (int i = 1; i <= 4; i++)
			Patch ("Kemduongmat" + i, i * 0.1f, 0f, 0f, 0.3f);
		cream.Help = helps;
		cream.eff = Prefab ("Sparkle");
		cream.TransformEff = cream.transform;
		cream.drap = cream.GetComponent<DrapItem> ();
		cream.NextItem = towel.gameObject;
		cream.ClearKemduongDa = towel;
		towel.myDrap = towel.GetComponent<DrapItem> ();
		towel.SoundPlay = Sounds ("TowelSound");
		towel.effManager = Effects ();
		Drag (-3f, 0f, 0.2f, 0f, 1f);
		Release ();
		// The patches were created untagged, so finding four under this tag shows the cream tagged
		// each one. The four hints are destroyed and a sparkle is spawned.
		Assert.Equal (4, GameObject.FindGameObjectsWithTag ("Kemduongmat").Length);
		Assert.All (helps, help => Assert.True (help == null));
		Assert.NotNull (GameObject.Find ("Sparkle(Clone)"));
		Engine.Run (1.2f);
		Assert.True (towel.enabled);
		Assert.Equal (-3f, cream.transform.position.x);

		// The towel is held for 2.2 s without release. That clears every tagged patch, and 0.5 s
		// later the towel is back at x 3 while still pressed.
		Drag (3f, 0f, 0.2f, 0f, 2.2f);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Kemduongmat"));
		Engine.Run (0.5f);
		Assert.Equal (3f, towel.transform.position.x);
	}

	[Fact]
	public void Body_lotion_fills_the_three_patches_hands_its_hints_on_then_the_next_item_clears_them ()
	{
		Sounds ();
		showKemduongda lotion = Tool<showKemduongda> ("Lotion", -3f, 0f);
		ClearKemduongthe towel = Tool<ClearKemduongthe> ("Towel", 3f, 0f);
		towel.enabled = false;
		Waiting (towel.gameObject);
		// The towel's DrapItem gets a three-slot Help2 array holding nulls.
		towel.GetComponent<DrapItem> ().Help2 = new GameObject[3];
		GameObject[] helps = { Obj ("Hint1"), Obj ("Hint2"), Obj ("Hint3") };
		for (int i = 1; i <= 3; i++)
			Patch ("Kemduongthe" + i, i * 0.1f, 0f, 0f, 0.3f);
		lotion.Help = helps;
		lotion.eff = Prefab ("Sparkle");
		lotion.eff.tag = "Respawn";
		lotion.TransformEff = lotion.transform;
		lotion.drap = lotion.GetComponent<DrapItem> ();
		lotion.NextItem = towel.gameObject.AddComponent<ActiveToPlay> ();
		lotion.ClearKemduongthe = towel;
		towel.myDrap = towel.GetComponent<DrapItem> ();
		towel.SoundPlay = Sounds ("TowelSound");
		towel.effManager = Effects ();
		Drag (-3f, 0f, 0.2f, 0f, 1f);
		Release ();
		Assert.Equal (3, GameObject.FindGameObjectsWithTag ("Kemduongthe").Length);
		// The lotion only hides its hints. The towel shows them again within 0.2 s of being
		// dragged on, and hides them once it has cleared the three patches.
		Assert.All (helps, help => Assert.False (help.activeSelf));
		Engine.Run (1.2f);
		Assert.True (towel.enabled);
		// Exactly one object carries the effect prefab's tag after the lotion step.
		Assert.Single (GameObject.FindGameObjectsWithTag ("Respawn"));

		Drag (3f, 0f, 0.2f, 0f, 0.2f);
		Assert.All (helps, help => Assert.True (help.activeSelf));
		Engine.Run (2.8f);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Kemduongthe"));
		Assert.All (helps, help => Assert.False (help.activeSelf));
	}

	[Fact]
	public void BB_cream_item_runs_its_action_on_the_face_then_shows_again_at_home_used_up ()
	{
		// The item is parented to a bar object. Its world position is still set to (-3, -3), so
		// the home check uses -3.
		GameObject gui = Obj ("BBCream", -3f, -3f, Obj ("Bar", -1f, 0f)), action = Obj ("BBAction");
		GameObject[] pieces = { Obj ("Piece1"), Obj ("Piece2") };
		action.SetActive (false);
		pieces [0].SetActive (false);
		pieces [1].SetActive (false);
		gui.AddComponent<BoxCollider2D> ();
		DrapBBCream item = gui.AddComponent<DrapBBCream> ();
		// This relies on DrapBBCream bringing a TweenManager with it. No TweenManager is added by
		// hand.
		item.GetComponent<TweenManager> ().TimeMove = 0.3f;
		item.TargetDrop = Patch ("Face", 0f, 0f, 1f, 3f).GetComponent<Collider2D> ();
		item.ActionObject = action;
		Action_BBCream script = action.AddComponent<Action_BBCream> ();
		action.AddComponent<AudioSource> ();
		// ShowCream at 0.3 s and 0.6 s reveals the two pieces in order. FinishAction at 1 s brings
		// the item back home with its collider off, so it cannot be used twice.
		Event (action, 0.3f, "ShowCream");
		Event (action, 0.6f, "ShowCream");
		Event (action, 1f, "FinishAction");
		script.BBCreamsInFace = pieces;
		script.BBCreamInGUI = gui;
		script.audioeff = Clip ("dab");
		script.SoundPlay = Sounds ();
		script.EffManager = Effects ();
		script.EffTransform = item.TargetDrop.transform;
		Drag (-3f, -3f, 0f, 0.5f, 0.1f);
		Release ();
		Assert.False (gui.activeSelf);
		Engine.Run (0.4f);
		Assert.True (pieces [0].activeSelf);
		// The action's own AudioSource plays the audioeff clip.
		Assert.Equal ("dab", action.GetComponent<AudioSource> ().clip.name);
		Engine.Run (0.7f);
		Assert.True (pieces [1].activeSelf);
		Assert.True (gui.activeSelf);
		Assert.Equal (-3f, gui.transform.position.x);
		Assert.False (gui.GetComponent<Collider2D> ().enabled);
		Assert.True (action == null);
	}

	[Fact]
	public void Freckles_both_fade_away_then_the_screen_finishes ()
	{
		ClearBBCream tool = Tool<ClearBBCream> ("Brush", -3f, 0f);
		Patch ("Target1", 0f, 0f, 1f);
		Patch ("Target2", 0.3f, 0f, 1f);
		// Each freckle sits 2 units above its target. The drop at x 0.15 lies between the two
		// targets.
		GameObject freckle1 = Patch ("Freckle1", 0f, 2f, 1f), freckle2 = Patch ("Freckle2", 0.3f, 2f, 1f);
		tool.NameTarget1 = "Target1";
		tool.NameTarget2 = "Target2";
		tool.HelpFreckle1 = Obj ("HelpFreckle1");
		tool.HelpFreckle2 = Obj ("HelpFreckle2");
		tool.Freckle1 = freckle1;
		tool.Freckle2 = freckle2;
		tool.myDrap = tool.GetComponent<DrapItem> ();
		tool.SoundPlay = Sounds ();
		tool.effManager = Effects ();
		FinishScreen finish = Obj ("Finish").AddComponent<FinishScreen> ();
		finish.SoundPlay = Sounds ("ScreenSound");
		finish.SoundPlay.audio_Finish = Clip ("finish");
		finish.EffManager = Effects ("Fireworks");
		finish.EffTransform = finish.transform;
		tool.FinishEff = finish;
		Drag (-3f, 0f, 0.15f, 0f, 1f);
		// While the brush is held, each freckle's alpha follows its target's alpha.
		Assert.Equal (Alpha (GameObject.Find ("Target1")), Alpha (freckle1));
		Engine.Run (1.2f);
		Assert.True (freckle1 == null && freckle2 == null);
		// The fireworks appear only in the later window, between 1.2 s and 2.8 s after the
		// freckles are gone. The finish sound also plays from the screen's own sound object.
		Assert.Null (GameObject.Find ("Fireworks(Clone)"));
		Engine.Run (1.6f);
		Assert.Equal ("finish", finish.SoundPlay.audio.clip.name);
		Assert.NotNull (GameObject.Find ("Fireworks(Clone)"));
	}

	[Fact]
	public void Lipstick_gloss_toggles_with_its_effect_and_the_stored_flag_shows_it ()
	{
		// A stored 1 shows the gloss on the first frame, through CheckShowFulgent.
		PlayerPrefs.SetInt ("ShowFulgent", 1);
		GameObject gloss = Obj ("Gloss"), fulgent = Obj ("Fulgent"), button = Obj ("GlossButton");
		gloss.SetActive (false);
		ShowLipstickFulgent show = button.AddComponent<ShowLipstickFulgent> ();
		show.LipstickFulgen = gloss;
		show.SoundPlay = Sounds ();
		show.effManager = Effects ();
		button.AddComponent<CheckShowFulgent> ().Fulgent = fulgent;
		Engine.Step ();
		Assert.True (fulgent.activeSelf);
		button.SendMessage ("Show", SendMessageOptions.RequireReceiver);
		Assert.True (gloss.activeSelf);
		// The second Show hides the gloss again. Exactly one star clone exists after the two
		// toggles.
		button.SendMessage ("Show", SendMessageOptions.RequireReceiver);
		Engine.Step ();
		Assert.False (gloss.activeSelf);
		Assert.Single (GameObject.FindGameObjectsWithTag ("Untagged"), go => go.name == "Star(Clone)");

		// ShowFulgen flips the fulgent object and the stored flag together, from 1 to 0 and back
		// to 1.
		button.SendMessage ("ShowFulgen", SendMessageOptions.RequireReceiver);
		Assert.False (fulgent.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("ShowFulgent"));
		button.SendMessage ("ShowFulgen", SendMessageOptions.RequireReceiver);
		Assert.True (fulgent.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("ShowFulgent"));
	}

	[Fact]
	public void Animation_events_change_to_the_next_item_and_wrap_after_the_last ()
	{
		ItemManager manager = Obj ("Items").AddComponent<ItemManager> ();
		GameObject[] items = { Obj ("Dress1"), Obj ("Dress2") };
		GameObject model = Obj ("Model");
		items [1].SetActive (false);
		manager.Items = items;
		model.AddComponent<ChangeItem> ().item = manager;
		model.AddComponent<CallMethodToOject> ().item = manager;
		// Change at 0.5 s moves to the second dress. CallMethod at 1 s moves past the last item
		// and wraps to the first.
		Event (model, 0.5f, "Change");
		Event (model, 1f, "CallMethod");
		Engine.Run (0.6f);
		Assert.False (items [0].activeSelf);
		Assert.True (items [1].activeSelf);
		Engine.Run (0.5f);
		Assert.True (items [0].activeSelf);
	}
}
