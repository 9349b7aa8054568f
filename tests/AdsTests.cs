using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests : SceneTest
{
	/// <summary>
	/// Missing names a file expected to be absent, so a check or load against it ends in an error.
	/// </summary>
	const string AdServer = "file://AdServer/ads.txt", Missing = "file://AdServer/missing.txt";

	static TestConnect Server (string check = AdServer, string data = AdServer)
	{
		GameObject go = Obj ("LoadAdsApp");
		TestConnect connect = go.AddComponent<TestConnect> ();
		connect.LinkCheck = check;
		go.AddComponent<LoadAdsInApp> ().LinkServer = data;
		return connect;
	}

	static GameObject Banner (string name, float x, GameObject parent = null)
	{
		GameObject go = Obj (name, x, 0f, parent);
		go.AddComponent<SpriteRenderer> ();
		go.AddComponent<BoxCollider2D> ();
		return go;
	}

	/// <summary>
	/// Because the dialog is built inactive, its scripts wake only when a test turns it on, after
	/// the ad load.
	/// </summary>
	static DialogQuit Dialog ()
	{
		GameObject go = Obj ("DialogQuit");
		go.SetActive (false);
		DialogQuit dialog = go.AddComponent<DialogQuit> ();
		dialog.rateButt = Obj ("Rate", 0f, 0f, go);
		dialog.bg1 = Obj ("Bg1", 0f, 0f, go);
		dialog.bg2 = Obj ("Bg2", 0f, 0f, go);
		dialog.frames = Obj ("Frames", 0f, 0f, go);
		dialog.no1 = Obj ("No1", 0f, 0f, go);
		dialog.no2 = Obj ("No2", 0f, 0f, go);
		dialog.yes1 = Obj ("Yes1", 0f, 0f, go);
		dialog.yes2 = Obj ("Yes2", 0f, 0f, go);
		dialog.img1 = Banner ("Img1", -1f, go);
		dialog.img2 = Banner ("Img2", 1f, go);
		dialog.img1.AddComponent<AppInAppAdsZoneB> ();
		dialog.img2.AddComponent<AppInAppAdsZoneB> ();
		return dialog;
	}

	[Fact]
	public void Loader_starts_once_on_the_first_answer_and_fills_zones_AC_AC_end_and_B ()
	{
		TestConnect connect = Server ();
		// Checks fall at 0 s and every 10 s after that; ten frames of 0.02 s let the first check's
		// coroutine resume and the tables fill.
		Engine.Run (0.2f);
		Assert.True (connect.Connected);
		GameInit ac = AppInAppGetter.GetGame_ZoneAC ();
		Assert.Equal ("com.example.ac1,com.example.ac2,com.example.ac3,com.example.ac4", ac.GetLink ());
		Assert.Equal (512, ac.GetImage ().texture.width);
		Assert.StartsWith ("com.example.end1,", AppInAppGetter.GetGame_ZoneACEnd ().GetLink ());
		Assert.Equal (new[] { "com.example.b1", "com.example.b2", "com.example.b3", "com.example.b4" },
			AppInAppGetter.games_zoneB.Select (game => game.GetLink ()).OrderBy (link => link));
		// Going past 10 s takes in a second check, which must keep Connected true.
		Engine.Run (10.1f);
		Assert.True (connect.Connected);
	}

	[Fact]
	public void Zone_AC_banner_shows_the_quarters_in_turn_with_their_ids_a_tap_opens_the_store_and_offline_clears_it ()
	{
		TestConnect connect = Server ();
		AppInAppAds banner = Banner ("Banner", 0f).AddComponent<AppInAppAds> ();
		banner.renderBG = Obj ("BannerBG").AddComponent<SpriteRenderer> ();
		banner.isFirst = true;
		SpriteRenderer render = banner.GetComponent<SpriteRenderer> ();
		Engine.Run (0.5f);
		var shown = Enumerable.Range (0, 5).Select (i => {
			Engine.Run (1f);
			return $"{render.sprite.rect.x},{render.sprite.rect.y} {banner.linkConnect}";
		}).ToList ();
		// Read once a second, the banner walks the four 256-pixel quarters of its 512-pixel image,
		// each with its own id, and the fifth reading is back at the first.
		Assert.Equal (new[] { "0,0 com.example.ac3", "256,0 com.example.ac4", "0,256 com.example.ac1", "256,256 com.example.ac2", "0,0 com.example.ac3" }, shown);
		Tap (0f, 0f);
		Assert.Equal ("market://details?id=com.example.ac3", Application.openedURLs.Single ());

		connect.LinkCheck = Missing;
		// The clock stands at 5.5 s (0.5 + 5 × 1), so these 10 s reach the check due at 10 s,
		// which now fails.
		Engine.Run (10f);
		Assert.False (connect.Connected);
		Assert.Null (render.sprite);
		Assert.False (banner.GetComponent<Collider2D> ().enabled);
		Assert.False (banner.renderBG.enabled);
	}

	[Fact]
	public void Quit_dialog_opens_with_two_zone_B_banners_and_its_buttons_quit_continue_and_open_the_store ()
	{
		Camera.main.gameObject.AddComponent<FullScreen> ().EnableBanner = true;
		Server ();
		DialogQuit dialog = Dialog ();
		Engine.Run (0.2f);
		Assert.Equal (1, MyAdsManager.bannerRequests);
		// Game time and audio are paused before the dialog opens; ContinueGame must undo both and
		// ask for the banner again.
		Time.timeScale = 0f;
		AudioListener.pause = true;
		dialog.gameObject.SetActive (true);
		Assert.True (dialog.bg1.activeSelf && dialog.yes1.activeSelf && dialog.rateButt.activeSelf);
		Assert.False (dialog.bg2.activeSelf || dialog.yes2.activeSelf);
		foreach (GameObject img in new[] { dialog.img1, dialog.img2 }) {
			Assert.Equal (512, img.GetComponent<SpriteRenderer> ().sprite.texture.height);
			Assert.StartsWith ("com.example.b", img.GetComponent<AppInAppAdsZoneB> ().linkConnect);
		}
		// Img1 sits at x = -1 with a unit box, so a tap there hits only it.
		Tap (-1f, 0f);
		Assert.Equal ("market://details?id=" + dialog.img1.GetComponent<AppInAppAdsZoneB> ().linkConnect, Application.openedURLs.Single ());
		dialog.MoreGame ();
		Assert.Equal ("market://details?id=" + DialogQuit.myURL, Application.openedURLs.Last ());

		dialog.ContinueGame ();
		Assert.Equal (1f, Time.timeScale);
		Assert.False (AudioListener.pause);
		Assert.Equal (2, MyAdsManager.bannerRequests);
		Assert.False (dialog.gameObject.activeSelf);
		Time.timeScale = 0f;
		dialog.gameObject.SetActive (true);
		dialog.QuitGame ();
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Application.quitRequested);
	}

	[Theory]
	[InlineData (Missing, AdServer)]
	[InlineData (AdServer, Missing)]
	public void Quit_dialog_takes_its_offline_layout_when_the_server_does_not_answer_or_has_no_banners (string check, string data)
	{
		TestConnect connect = Server (check, data);
		DialogQuit dialog = Dialog ();
		Engine.Run (0.2f);
		// Either the check fails, or it succeeds but the data file is missing; both leave the
		// dialog with no banners, and img1 shows only when the server answered.
		Assert.Equal (check == AdServer, connect.Connected);
		dialog.gameObject.SetActive (true);
		Assert.True (dialog.bg2.activeSelf && dialog.no2.activeSelf && dialog.yes2.activeSelf);
		Assert.False (dialog.bg1.activeSelf || dialog.rateButt.activeSelf || dialog.frames.activeSelf || dialog.yes1.activeSelf);
		Assert.Equal (connect.Connected, dialog.img1.activeSelf);
	}

	[Fact]
	public void Full_ad_tables_overwrite_slot_0_and_zone_B_never_picks_the_same_banner_twice_in_a_row ()
	{
		Assert.Null (AppInAppGetter.GetGame_ZoneB ());
		AppInAppGetter.SetLengthGameZoneAC (2);
		foreach (string id in new[] { "a", "b", "c" })
			AppInAppGetter.PushGame_ZoneAC (id, null);
		// With room for two, the third push wraps round to slot 0, so the table reads c, then b.
		Assert.Equal ("cb", AppInAppGetter.games_zoneAC [0].GetLink () + AppInAppGetter.games_zoneAC [1].GetLink ());
		AppInAppGetter.SetLengthGameZoneB (4);
		for (int i = 0; i < 4; i++)
			AppInAppGetter.PushGame_ZoneB ("b" + i, null);
		// A fixed seed makes the fifty pairs of draws the same on every run.
		Random.seed = 7;
		for (int i = 0; i < 50; i++)
			Assert.NotSame (AppInAppGetter.GetGame_ZoneB (), AppInAppGetter.GetGame_ZoneB ());
	}
}
