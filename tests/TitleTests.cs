/*
 * Drives the title scene through the shared opening helpers and the Host command runner, checking
 * the title flow, credits and quit, fade timing, the random helper's bounds, and screenshot and
 * recording capture. Each scene test calls Open first, then issues scripted commands such as
 * click, wait and key through Host.Run and inspects scene objects, PlayerPrefs and static state.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTests : Playing {

	[Fact]
	public void TitleShowsLogoThenTwoPagesThenLoadsTheForestOnFreshProgress () {
		Open (0);
		// Stale progress is set after Open, so the asserts below show that the title scene itself
		// resets it.
		PlayerPrefs.SetInt ("ending", 1);
		QuestionsManager.totalRightAnswers = 3;
		QuestionsManager.introIndex = 4;
		starter title = Find<starter> ();
		Host.Run ("wait 0.1");
		Assert.Equal (0, PlayerPrefs.GetInt ("ending"));
		Assert.Equal (0, QuestionsManager.totalRightAnswers);
		Assert.Equal (0, QuestionsManager.introIndex);
		Assert.True (title.logo.activeSelf);
		Host.Run ("click");
		Host.Run ("wait 1");
		Assert.False (title.logo.activeSelf);
		Assert.StartsWith ("In an enchanted winter forest", title.tutorialText.text);
		Host.Run ("click");
		Host.Run ("wait 1");
		Assert.StartsWith ("She will help you", title.tutorialText.text);
		Host.Run ("click");
		Host.Run ("wait 2");
		Assert.Equal (1, Scene.level);
		// A freshly loaded forest holds 25 tile clones.
		Assert.Equal (25, Named ("Tile(Clone)").Length);
	}

	[Fact]
	public void ClicksFasterThanTheFlashStopAtTheLastPageAndStillLoadTheForest () {
		Open (0);
		// Three clicks arrive before any wait, yet the text stops at the last page instead of
		// skipping into the forest.
		for (int click = 0; click < 3; click++)
			Host.Run ("click");
		Host.Run ("wait 1");
		Assert.StartsWith ("She will help you", Find<starter> ().tutorialText.text);
		Host.Run ("click");
		Host.Run ("wait 2");
		Assert.Equal (1, Scene.level);
	}

	[Fact]
	public void EscapeShowsTheCreditsAndASecondEscapeQuits () {
		Open (0);
		Host.Run ("key escape");
		Host.Run ("wait 1");
		Assert.EndsWith ("Press ESC to quit", Find<starter> ().tutorialText.text);
		Assert.False (Scene.quit);
		Host.Run ("key escape");
		Host.Run ("wait 1");
		Assert.True (Scene.quit);
	}

	[Fact]
	public void FadeRunsOverItsDurationThenHolds () {
		Open (0);
		FadeInOut fade = Find<FadeInOut> ();
		Scene.Frame ();
		// The duration is set after the first frame, so the remaining 49 frames are expected to
		// leave t near 1 and alpha at (2 - 1) / 2 = 0.5.
		fade.duration = 2;
		for (int frame = 1; frame < 50; frame++)
			Scene.Frame ();
		Assert.Equal (1, fade.t, 3);
		Assert.Equal ((2 - fade.t) / 2, GUI.color.a, 3);
		// Fading out flips the curve, so alpha now follows t / 2.
		fade.fadeOut ();
		for (int frame = 0; frame < 25; frame++)
			Scene.Frame ();
		Assert.Equal (fade.t / 2, GUI.color.a, 3);
		for (int frame = 0; frame < 100; frame++)
			Scene.Frame ();
		// Once t has reached the duration, further frames change neither t nor alpha.
		float held = GUI.color.a, t = fade.t;
		Scene.Frame ();
		Assert.Equal (held, GUI.color.a);
		Assert.Equal (t, fade.t);
		Assert.True (t >= 2);
	}

	[Fact]
	public void MyRandomStaysWithinItsBound () {
		MyRandom rnd = new MyRandom ();
		Assert.Equal (0, rnd.Next (0));
		Assert.Equal (0f, rnd.Next (0f));
		for (int draw = 0; draw < 2000; draw++) {
			// InRange is inclusive, so this check also accepts the bound itself.
			Assert.InRange (rnd.Next (7), 0, 7);
			Assert.InRange (rnd.Next (7f), 0f, 7f);
		}
	}

	[Fact]
	public void CaptureSavesNumberedScreenshotsAndEveryFrameOfATake () {
		// Everything runs in a temporary folder, which finally restores and deletes, so the saved
		// images land there.
		string before = Directory.GetCurrentDirectory (), folder = Directory.CreateTempSubdirectory ().FullName;
		Directory.SetCurrentDirectory (folder);
		try {
			Open (0);
			Host.Run ("key c");
			Host.Run ("key c");
			Assert.True (File.Exists ("MMEP_BETA1.png"));
			Assert.True (File.Exists ("MMEP_BETA2.png"));
			// The take number is the stored one plus one.
			int take = PlayerPrefs.GetInt ("take") + 1;
			string takeFolder = "Recording_MMEPTrailer_take" + take;
			Host.Run ("key r");
			Assert.Equal (take, PlayerPrefs.GetInt ("take"));
			Assert.True (Directory.Exists (takeFolder));
			// Recording switches to a 720-pixel window and a fixed 0.04-second step, naming each
			// frame by its four-digit frame count.
			Assert.Equal (720, Screen.height);
			Assert.False (Screen.fullScreen);
			Host.Run ("wait 0.2");
			Assert.Equal (0.04f, Time.deltaTime);
			Assert.True (File.Exists (Path.Combine (takeFolder, Time.frameCount.ToString ("D4") + " shotMMEP_take" + take + ".png")));
			// The second r stops saving, restores the usual step and returns to full screen.
			Host.Run ("key r");
			int saved = Directory.GetFiles (takeFolder).Length;
			Host.Run ("wait 0.1");
			Assert.Equal (saved, Directory.GetFiles (takeFolder).Length);
			Assert.Equal (Scene.step, Time.deltaTime);
			Assert.True (Screen.fullScreen);
		} finally {
			Directory.SetCurrentDirectory (before);
			Directory.Delete (folder, true);
		}
	}

}
