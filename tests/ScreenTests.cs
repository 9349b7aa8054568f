/*
 * These tests cover the shared screen pieces: the splash and its sound owner, the sound toggle,
 * pressable buttons, character selection, speech popups, tweens, the pager, sorting, sound
 * effects, pausing and muting. Each test builds its objects directly, runs the engine for timed
 * spans and asserts state just before and after a boundary. Two stored PlayerPrefs flags drive
 * behaviour: IsSound, where 1 means muted, and TypeChar.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScreenTests : SceneTest
{
	/// <summary>
	/// Builds the sound owner on an object named BG with its intro, music and click sources.
	/// soundBG index 0 is the menu music and index 1 is the map music.
	/// </summary>
	static Sound Splash ()
	{
		GameObject bg = Obj ("BG");
		Sound sound = bg.AddComponent<Sound> ();
		sound.audio_NPT = Source (bg, "intro", 3f);
		sound.audioBG = Source (bg, "music", 60f);
		sound.audioClick = Source (bg, "click", 0.2f);
		sound.soundBG = new[] { sound.audioBG.clip, Clip ("map music", 60f) };
		sound.particlesTouch = Prefab ("Touch");
		return sound;
	}

	/// <summary>
	/// Builds a 2×2 button whose press scales it over 0.2 s, plays a click and then sends the
	/// message to the receiver.
	/// </summary>
	static TweenPress Button (TweenPress.ScaleType scale, GameObject receiver, string message)
	{
		GameObject button = Obj ("Button");
		button.AddComponent<BoxCollider2D> ().size = new Vector2 (2f, 2f);
		TweenPress press = button.AddComponent<TweenPress> ();
		press.scaleType = scale;
		press.timeEff = 0.2f;
		press.EnableCallback = true;
		press.OJCallback = receiver;
		press.MessageCallback = message;
		press.PlaySoundClick = true;
		press.audioclick = Clip ("click");
		return press;
	}

	/// <summary>
	/// The speaker starts inactive. It turns active when the receiver's Speak gets the message,
	/// which is how the tests observe that a callback arrived.
	/// </summary>
	static GameObject Speaker (GameObject receiver)
	{
		GameObject speaker = Obj ("Speaker");
		speaker.SetActive (false);
		receiver.AddComponent<Speak> ().SpeakOJ = speaker;
		return speaker;
	}

	[Fact]
	public void Splash_plays_the_intro_then_the_music_and_goes_Home_a_tap_spawns_the_touch_effect ()
	{
		Sound sound = Splash ();
		GameObject logo = Obj ("Logo");
		Engine.Step ();
		Assert.True (sound.audio_NPT.isPlaying);
		Tap (1f, 2f);
		Vector3 touch = GameObject.Find ("Touch(Clone)").transform.position;
		Assert.Equal (1f, touch.x, 3);
		Assert.Equal (2f, touch.y, 3);
		// The intro is 3 s long, but the music only starts when Home loads at 5 s. At 4.9 s it is
		// still silent, and by 5.0 s it plays. The logo is destroyed by the scene change, while BG
		// survives.
		Engine.Run (4.9f);
		Assert.False (sound.audioBG.isPlaying);
		Engine.Run (0.1f);
		Assert.Equal ("Home", Application.loadedLevelName);
		Assert.True (sound.audioBG.isPlaying);
		Assert.True (logo == null);
		Assert.NotNull (GameObject.Find ("BG"));

		// After TurnoffSoundBG, index 0 keeps the music silent. Index 1 swaps in the map music and
		// plays it.
		sound.TurnoffSoundBG ();
		sound.SetMusicBG (0);
		Assert.False (sound.audioBG.isPlaying);
		sound.SetMusicBG (1);
		Assert.Equal ("map music", sound.audioBG.clip.name);
		Assert.True (sound.audioBG.isPlaying);
	}

	[Fact]
	public void Sound_button_turns_sound_off_and_on_with_its_icon_and_the_music ()
	{
		Sound sound = Splash ();
		GameObject button = Obj ("SoundButton");
		button.AddComponent<BoxCollider2D> ();
		SpriteRenderer icon = button.AddComponent<SpriteRenderer> ();
		SoundSetting setting = button.AddComponent<SoundSetting> ();
		setting.sprite_music = new Sprite ();
		setting.sprite_nomusic = new Sprite ();
		TweenPress press = button.AddComponent<TweenPress> ();
		press.timeEff = 0.1f;
		press.EnableCallback = true;
		press.OJCallback = button;
		press.MessageCallback = "Setting";
		Engine.Step ();
		sound.PlayAudioBG ();
		// Each tap's callback runs within the 0.3 s wait. The first tap stores 1 (muted), shows
		// the no-music icon, stops the music and still plays the click. The second tap restores
		// everything.
		Assert.Same (setting.sprite_music, icon.sprite);
		Tap (0f, 0f);
		Engine.Run (0.3f);
		Assert.Equal (1, PlayerPrefs.GetInt ("IsSound"));
		Assert.Same (setting.sprite_nomusic, icon.sprite);
		Assert.False (sound.audioBG.isPlaying);
		Assert.True (sound.audioClick.isPlaying);
		Tap (0f, 0f);
		Engine.Run (0.3f);
		Assert.Equal (0, PlayerPrefs.GetInt ("IsSound"));
		Assert.Same (setting.sprite_music, icon.sprite);
		Assert.True (sound.audioBG.isPlaying);
	}

	[Fact]
	public void Button_press_scales_then_sends_its_callback_and_a_UI_press_counts_only_as_a_tap ()
	{
		GameObject receiver = Obj ("Receiver"), speaker = Speaker (receiver);
		TweenPress press = Button (TweenPress.ScaleType.ScaleIn_Out, receiver, "PlaySound");
		TweenPress uiPress = Button (TweenPress.ScaleType.SCaleOut, receiver, "PlaySound");
		uiPress.transform.position = new Vector3 (0f, 3f, 0f);
		uiPress.PressInUI = true;
		Tap (0f, 0f);
		// Halfway through the 0.2 s press, the scale is between 0.81 and 0.99. By 0.5 s it is back
		// to 1 and the callback has fired.
		Engine.Run (0.1f);
		Assert.InRange (press.transform.localScale.x, 0.81f, 0.99f);
		Assert.True (press.audio.isPlaying);
		Assert.False (speaker.activeSelf);
		Engine.Run (0.4f);
		Assert.Equal (1f, press.transform.localScale.x, 3);
		Assert.True (speaker.activeSelf);

		// The UI button spans x -1 to 1 and y 2 to 4. A 0.45 sideways move is not treated as a
		// tap, while a 0.3 downward move still is.
		foreach ((float x, float y, bool tap) in new[] { (0.45f, 3f, false), (0f, 2.7f, true) }) {
			speaker.SetActive (false);
			Drag (0f, 3f, x, y, 0.1f);
			Release ();
			Engine.Run (0.5f);
			Assert.Equal (tap, speaker.activeSelf);
		}
		// The scale-out button ends at 1.1 rather than going back to 1.
		Assert.Equal (1.1f, uiPress.transform.localScale.x, 3);
	}

	[Fact]
	public void Character_choices_store_their_type_and_load_the_makeover_level ()
	{
		GameObject select = Obj ("Select");
		select.AddComponent<SelectControl> ().control = select.AddComponent<ButtonControl> ();
		// Each choice stores its own type (Cady 1, Hana 2, Rachel 0) over the -1 seed and loads
		// Map.
		foreach ((string choice, int type) in new[] { ("PlayCady", 1), ("PlayHana", 2), ("PlayRachel", 0) }) {
			PlayerPrefs.SetInt ("TypeChar", -1);
			select.SendMessage (choice, SendMessageOptions.RequireReceiver);
			Assert.Equal (type, PlayerPrefs.GetInt ("TypeChar"));
			Assert.Equal ("Map", Application.loadedLevelName);
		}
	}

	/// <summary>
	/// The first clip plays after a 1 s delay. The receiver starts inactive, and the second clip is
	/// optional.
	/// </summary>
	static ShowPopup Popup (params AudioClip[] clips)
	{
		ShowPopup popup = Obj ("Popup").AddComponent<ShowPopup> ();
		popup.timeDelayPlaySound = 1;
		popup.audio_popup = clips [0];
		popup.audio_popup2 = clips.Length > 1 ? clips [1] : null;
		popup.TextPopup = Obj ("Text");
		popup.TextPopup.SetActive (false);
		popup.MouthSpeak = Obj ("MouthSpeak");
		popup.MouthSpeak.SetActive (false);
		popup.MouthDF = Obj ("MouthDF");
		popup.OJReceiveMess = Obj ("Receiver");
		Speaker (popup.OJReceiveMess);
		popup.OJReceiveMess.SetActive (false);
		popup.mess = "PlaySound";
		return popup;
	}

	[Fact]
	public void Speech_popup_speaks_its_clip_then_closes_and_wakes_its_receiver_with_its_message ()
	{
		ShowPopup popup = Popup (Clip ("hello", 2f));
		// The speech starts at 1 s and the 2 s clip ends at 3 s. At 3.0 s the text is still shown.
		// By 3.1 s it is closed, the speaking mouth is destroyed, the default mouth is shown, and
		// the message has reached the receiver.
		Engine.Run (1.1f);
		Assert.True (popup.TextPopup.activeSelf && popup.MouthSpeak.activeSelf);
		Assert.False (popup.MouthDF.activeSelf);
		Assert.True (popup.audio.isPlaying);
		Engine.Run (1.9f);
		Assert.True (popup.TextPopup.activeSelf);
		Engine.Run (0.1f);
		Assert.False (popup.TextPopup.activeSelf);
		Assert.True (popup.MouthSpeak == null);
		Assert.True (popup.MouthDF.activeSelf);
		Assert.True (popup.OJReceiveMess.GetComponent<Speak> ().SpeakOJ.activeSelf);
	}

	[Fact]
	public void Speech_popup_with_two_clips_plays_the_second_after_the_first_and_closes_after_it ()
	{
		ShowPopup popup = Popup (Clip ("hello", 1f), Clip ("welcome", 2f));
		// The 1 s delay plus the 1 s first clip puts the second clip at 2 s, and it ends at 4 s.
		// So at 3.9 s the text is still up, and by 4.1 s the receiver has been woken.
		Engine.Run (2.1f);
		Assert.Equal ("welcome", popup.audio.clip.name);
		Assert.True (popup.audio.isPlaying);
		Engine.Run (1.8f);
		Assert.True (popup.TextPopup.activeSelf);
		Engine.Run (0.2f);
		Assert.True (popup.OJReceiveMess.activeSelf);
	}

	[Fact]
	public void Tweens_move_out_and_back_with_their_sounds_scroll_into_place_and_page_on_a_swipe ()
	{
		TweenManager mover = Obj ("Panel").AddComponent<TweenManager> ();
		mover.posNew = new Vector3 (3f, 0f, 0f);
		mover.TimeMove = 0.5f;
		mover.PlaySoundMoveTo = mover.PlaySoundMoveBack = true;
		mover.audio_moveto = Clip ("whoosh");
		mover.audio_moveback = Clip ("swish");
		TweenScrollEff scroll = Obj ("Title", 0f, 8f).AddComponent<TweenScrollEff> ();
		scroll.Target = Obj ("TitlePlace", 0f, 4f).transform;
		scroll.TimeSroll = 1f;
		mover.MoveToNewPosition (false);
		Assert.Equal ("whoosh", mover.audio.clip.name);
		Engine.Run (0.6f);
		Assert.Equal (3f, mover.transform.localPosition.x, 3);
		// Passing true to MoveBackPositionDefault destroys the panel once it is back. The title
		// has scrolled from y 8 to its target at y 4 within the 1 s scroll time.
		mover.MoveBackPositionDefault (true);
		Assert.Equal ("swish", mover.audio.clip.name);
		Engine.Run (0.6f);
		Assert.True (mover == null);
		Assert.Equal (4f, scroll.transform.position.y, 3);
	}

	[Fact]
	public void Pager_swipes_only_from_the_bottom_strip_by_half_a_unit_or_more_and_stops_at_both_ends ()
	{
		UIScroolling paging = Obj ("Pager").AddComponent<UIScroolling> ();
		Transform panel = Obj ("Pages").transform;
		paging.PanelChildren = panel;
		paging.Position_x_ForPanelChil = new[] { 0f, -5f };
		// Performs a short horizontal drag at height y, releases, and lets the paging settle for
		// 0.6 s. It returns where the panel ended up.
		float Swipe (float y, float by)
		{
			Drag (1f, y, 1f + by, y, 0.02f);
			Release ();
			Engine.Run (0.6f);
			return panel.position.x;
		}
		// A swipe at y -2 is outside the strip and does nothing. At y -3, a 0.3 swipe is too short
		// and a rightward swipe on the first page goes nowhere. A 1-unit leftward swipe pages to
		// -5, a second one stops at the last page, and a rightward swipe returns to 0.
		Assert.Equal (0f, Swipe (-2f, -1f));
		Assert.Equal (0f, Swipe (-3f, -0.3f));
		Assert.Equal (0f, Swipe (-3f, 1f));
		Assert.Equal (-5f, Swipe (-3f, -1f), 3);
		Assert.Equal (-5f, Swipe (-3f, -1f), 3);
		Assert.Equal (0f, Swipe (-3f, 1f), 3);
	}

	[Fact]
	public void Sorting_sets_order_and_layer_with_Particle_for_an_empty_name_and_removes_the_object_after_its_life ()
	{
		GameObject named = Obj ("Named"), particle = Obj ("Particle");
		// The components are built inside LoadScene so that they start as part of a scene.
		Engine.LoadScene (() => {
			foreach ((GameObject go, string layer) in new[] { (named, "UI"), (particle, string.Empty) }) {
				go.AddComponent<SpriteRenderer> ();
				SortingLayer sorting = go.AddComponent<SortingLayer> ();
				sorting.IsSortLayer = true;
				sorting.layer = 5;
				sorting.layerName = layer;
				sorting.IsDestroy = go == particle;
				sorting.timeLife = 1f;
			}
		});
		Assert.Equal ("UI", named.GetComponent<Renderer> ().sortingLayerName);
		Assert.Equal (5, particle.GetComponent<Renderer> ().sortingOrder);
		// An empty layer name falls back to the Particle layer, and the order is set to 5 on both
		// objects.
		Assert.Equal ("Particle", particle.GetComponent<Renderer> ().sortingLayerName);
		// With IsDestroy set, the object is still there at 0.9 s and gone by 1.1 s. The named
		// object, whose IsDestroy is false, is kept.
		Engine.Run (0.9f);
		Assert.False (particle == null);
		Engine.Run (0.2f);
		Assert.True (particle == null);
		Assert.False (named == null);
	}

	[Fact]
	public void Sound_effects_start_looped_when_set_and_the_finish_sound_is_one_of_its_clips_not_cutting_another ()
	{
		SoundEffect sound = Sounds ();
		sound.audio_start = Clip ("bubbles", 1f);
		sound.LoopSoundStart = true;
		sound.audio_DoneAction = new[] { Clip ("done1", 0.5f), Clip ("done2", 0.5f) };
		// A looped 1 s clip is still playing after 3 s.
		Engine.Run (3f);
		Assert.Equal ("bubbles", sound.audio.clip.name);
		Assert.True (sound.audio.isPlaying);
		sound.StopAudioEffect ();
		var picked = new SortedSet<string> ();
		// The finish sound is picked among audio_DoneAction clips. Twenty tries must hit both
		// clips.
		for (int i = 0; i < 20; i++) {
			sound.PlayAudioFinishAction ();
			picked.Add (sound.audio.clip.name);
			sound.StopAudioEffect ();
		}
		Assert.Equal (new[] { "done1", "done2" }, picked);

		sound.PlayAudioStep (Clip ("scrub", 1f), false);
		// A finish sound requested during a non-looped step clip leaves that clip playing. Once
		// the step clip has ended (1.1 s later), the finish sound does play.
		sound.PlayAudioFinishAction ();
		Assert.Equal ("scrub", sound.audio.clip.name);
		Engine.Run (1.1f);
		sound.PlayAudioFinishAction ();
		Assert.StartsWith ("done", sound.audio.clip.name);
	}

	[Fact]
	public void A_paused_game_ignores_taps_on_steam_buttons_tools_and_the_screen ()
	{
		Splash ();
		GameObject steam = Obj ("Steam", 0f, 3f), help = Obj ("Help");
		steam.AddComponent<BoxCollider2D> ();
		steam.AddComponent<Animator> ().enabled = false;
		steam.AddComponent<Steam> ().myHelp = help;
		TweenPress press = Button (TweenPress.ScaleType.ScaleIn_Out, Obj ("Receiver"), "PlaySound");
		DrapItem tool = Tool<DrapItem> ("Tool", -3f, 0f);
		// With time scale 0, none of the following has any effect: the steam tap, the button tap,
		// the drag, or the splash's touch effect.
		Time.timeScale = 0f;
		Tap (0f, 3f);
		Tap (0f, 0f);
		Drag (-3f, 0f, 0f, -3f, 0.1f);
		Release ();
		Assert.True (help.activeSelf);
		Assert.False (steam.GetComponent<Animator> ().enabled);
		Assert.False (press.audio.isPlaying);
		Assert.Equal (-3f, tool.transform.position.x);
		Assert.Null (GameObject.Find ("Touch(Clone)"));
	}

	[Fact]
	public void With_sound_off_no_voice_music_click_or_effect_plays ()
	{
		// A stored 1 mutes everything. Home still loads at 5 s, but no music starts.
		PlayerPrefs.SetInt ("IsSound", 1);
		Sound sound = Splash ();
		SoundEffect effect = Sounds ();
		effect.audio_start = Clip ("start");
		TweenPress press = Button (TweenPress.ScaleType.ScaleIn_Out, Obj ("Receiver"), "PlaySound");
		Tap (0f, 0f);
		sound.PlayAudioBG ();
		sound.PlayAudioClick ();
		sound.SetMusicBG (1);
		effect.PlayAudioFinishAction ();
		Assert.False (sound.audio_NPT.isPlaying || sound.audioBG.isPlaying || sound.audioClick.isPlaying);
		Assert.False (effect.audio.isPlaying || press.audio.isPlaying);
		Engine.Run (5f);
		Assert.Equal ("Home", Application.loadedLevelName);
		Assert.False (sound.audioBG.isPlaying);
	}
}
