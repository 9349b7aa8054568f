// The start: does what the engine and the first (splash) scene would, since no scene is written.
// It builds the scene's objects with the game's components, steps the engine stand-in through eight
// seconds and prints what a person would see or hear. The clips are blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;

static class Program
{
	static void Main ()
	{
		const string adServer = "file://AdServer/ads.txt";
		var sources = new List<AudioSource> ();
		TestConnect connect = null;
		Engine.LoadScene (() => {
			var camera = new GameObject ("Main Camera") { tag = "MainCamera" };
			camera.AddComponent<Camera> ();
			camera.AddComponent<FullScreen> ().EnableBanner = true;

			var bg = new GameObject ("BG");
			Sound sound = bg.AddComponent<Sound> ();
			AudioSource Source (string clip, float length)
			{
				AudioSource source = bg.AddComponent<AudioSource> ();
				source.clip = new AudioClip (clip, length);
				sources.Add (source);
				return source;
			}
			sound.audio_NPT = Source ("voice_intro", 3f);
			sound.audioBG = Source ("music_background", 60f);
			sound.audioBG.loop = true;
			sound.audioClick = Source ("click", 0.2f);
			sound.audio_beatuful = Source ("voice_beautiful", 2f);

			var ads = new GameObject ("LoadAdsApp");
			connect = ads.AddComponent<TestConnect> ();
			connect.LinkCheck = adServer;
			ads.AddComponent<LoadAdsInApp> ().LinkServer = adServer;
		});

		var playing = new HashSet<AudioSource> ();
		string level = Application.loadedLevelName;
		int banners = 0;
		bool connected = false;
		for (int frame = 0; frame < 400; frame++) {
			Engine.Step ();
			string at = $"{Time.time,5:0.00}s ";
			foreach (AudioSource source in sources)
				if (source.isPlaying && playing.Add (source))
					Console.WriteLine (at + "plays " + source.clip.name);
				else if (!source.isPlaying && playing.Remove (source))
					Console.WriteLine (at + "stops " + source.clip.name);
			if (MyAdsManager.bannerRequests != banners)
				Console.WriteLine (at + "banner asked for (" + (banners = MyAdsManager.bannerRequests) + ")");
			if (connect.Connected != connected)
				Console.WriteLine (at + "ad server answered: " + (connected = connect.Connected));
			if (Application.loadedLevelName != level)
				Console.WriteLine (at + "level loaded: " + (level = Application.loadedLevelName));
		}
	}
}
