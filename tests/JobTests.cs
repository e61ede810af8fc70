/*
 * Drives the game end to end through Program, feeding typed commands through Do and stepping
 * frames through Until, then checks named objects, their components and the console log captured
 * in output. Engine, Time, Input, PlayerPrefs and Application.platform are all static and outlive
 * each test instance, so the assembly attribute below turns off parallel runs. Program.Find is
 * expected to throw ArgumentException when no object has the name, and several tests rely on that
 * to show something was destroyed.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program as `dotnet run --project example` does and drives it with the same typed commands.
public class JobTests
{
	/// <summary>
	/// Collects everything written to the console, including Debug.Log lines such as "Mi plays Mi"
	/// and "PlayerPrefs key = value" and any exception that Engine.Try prints.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public JobTests()
	{
		// Redirected before Program.Start so the startup log is captured as well; Engine.quit is
		// static and survives between tests, so it is cleared here.
		Console.SetOut(output);
		Engine.quit = false;
		Program.Start();
	}

	static void LoadMain() => SceneManager.LoadScene("Main");
	/// <summary>
	/// Returns the first component of type T that is not destroyed, or default when the named
	/// object has none.
	/// </summary>
	static T Get<T>(string name) => Program.Find(name).GetComponent<T>();
	/// <summary>
	/// Reads activeSelf only, so an object under an inactive parent still counts as active.
	/// </summary>
	static bool Active(string name) => Program.Find(name).activeSelf;
	static void Do(params string[] commands) { foreach (string c in commands) Program.Command(c); }
	/// <summary>
	/// Sums the absolute differences on the three axes, so an error of 0.004 on each axis (0.012 in
	/// all) already fails the 0.01 tolerance.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Vector3 d = expected - actual;
		Assert.True(Math.Abs(d.x) + Math.Abs(d.y) + Math.Abs(d.z) < 0.01f, expected + " != " + actual);
	}

	/// <summary>
	/// Steps at most 500 frames of Program.FrameTime each, stopping as soon as done holds; done is
	/// evaluated once more for the assert, so it must not change state.
	/// </summary>
	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++) Engine.Frame(Program.FrameTime);
		Assert.True(done());
	}

	/// <summary>
	/// Counts the key sources' "plays" lines logged so far; the log only grows, so tests compare
	/// two counts taken before and after.
	/// </summary>
	int KeyPlays() => Regex.Matches(output.ToString(), "(Do|Re|Mi|Fa|Sol|La|Si) plays").Count;

	[Fact]
	public void LoadingScreenWritesDotsThenReversesAndActivatesMain()
	{
		// The expected timeline is one dot after 1.1 s, two after 2.1 s, the outro state on both
		// animators by 3.2 s, and the Main scene by 4.3 s, when LoadManager no longer exists.
		Do("wait 1.1");
		Assert.Equal("CARGANDO.", Get<Text>("Cargando").text);
		Do("wait 1");
		Assert.Equal("CARGANDO..", Get<Text>("Cargando").text);
		Assert.False(Get<Animator>("LoadManager").GetCurrentAnimatorStateInfo(0).IsName("MundoOutro"));
		Do("wait 1.1");
		Assert.True(Get<Animator>("LoadManager").GetCurrentAnimatorStateInfo(0).IsName("MundoOutro"));
		Assert.True(Get<Animator>("Cargando").GetCurrentAnimatorStateInfo(0).IsName("MundoOutro"));
		Do("wait 1.1");
		Assert.NotNull(Program.Find("GuiManager"));
		Assert.Throws<ArgumentException>(() => Program.Find("LoadManager"));
	}

	[Fact]
	public void ScreensStartOnStartAndGoToGameAfterTheSplash()
	{
		LoadMain();
		// This first wait runs the frames in which every script's Start is sent, before any
		// position is read.
		Do("wait 0.1");
		Transform guiCamera = Program.Find("GuiCamera").transform;
		Assert.Equal(new Vector3(0, 100, -10), guiCamera.position);
		Assert.False(Active("gameScreen"));
		Do("wait 2");
		Assert.True(Active("gameScreen"));
		Do("wait 1.1");
		// The GUI camera is expected at x 0 on the start screen, at x 20 on the game screen and at
		// x 60 on home.
		Assert.Equal(new Vector3(20, 100, -10), guiCamera.position);
		Near(new Vector3(20, 0, -10), Program.Find("GameCamera").transform.position);
		Assert.False(Get<GuiManager>("GuiManager").showCharacterSelection());
		Do("call GuiManager gotoGui home");
		Assert.True(Get<GuiManager>("GuiManager").showCharacterSelection());
		Assert.Equal(new Vector3(60, 100, -10), guiCamera.position);
	}

	[Fact]
	public void ClickOnMoveCameraEasesTheCameraAlongItsPath()
	{
		LoadMain();
		Do("wait 0.1", "click MoveCamera", "wait 0.3");
		Transform camera = Program.Find("GameCamera").transform;
		Assert.InRange(camera.position.x, 1, 9);
		Do("wait 0.8");
		Near(new Vector3(40, 0, -10), camera.position);
		Near(new Vector3(40, 1, 0), Program.Find("CamLookAt").transform.position);
		// LookAt from (40, 0, -10) toward (40, 1, 0) gives d = (0, 1, 10), so the x angle is
		// -atan2(1, 10) in degrees, about -5.7.
		Assert.True(camera.eulerAngles.x < 0);
	}

	[Fact]
	public void DraggingTheSliderPutsTheObjectOnItsPath()
	{
		LoadMain();
		// HorizontalSlider flips y, so mouse y 506 is GUI y 214 on the 720-pixel screen; the two x
		// positions are expected to land exactly on the Path1 and Path2 points.
		Do("wait 0.1", "mouse 125 506");
		Near(Program.Find("Path1").transform.position, Program.Find("PathFollower").transform.position);
		Do("mouse 227 506");
		Near(Program.Find("Path2").transform.position, Program.Find("PathFollower").transform.position);
	}

	[Fact]
	public void MusicPlayerStartsARandomSongAndGoesThroughTheList()
	{
		LoadMain();
		// Seeded after LoadMain so the random song and dance choices below repeat from run to run.
		UnityEngine.Random.InitState(1);
		AmbientLigthManager ambient = Get<AmbientLigthManager>("AmbientLights");
		// A day from hour 0 to 24, and later a start of 24, fix which of the two spot ranges
		// MostLit sees whatever the clock says.
		ambient.dayStartHour = 0;
		ambient.dayEndHour = 24;
		AudioSource audio = Get<AudioSource>("SongsManager");
		// Music and the song buttons are expected to start between 2.9 s and 3.1 s after the scene
		// loads.
		Do("wait 2.9");
		Assert.False(audio.isPlaying);
		Assert.False(Active("SongButtons"));
		Do("wait 0.2");
		Assert.True(audio.isPlaying);
		Assert.True(Active("SongButtons"));

		// Next from song 2 gives Cumbia and prev then goes back to Rock, so song 2 is Rock.
		Do("call SongsManager play 2", "call SongsManager next");
		Assert.Equal("Cumbia", audio.clip.name);
		Do("call SongsManager prev");
		Assert.Equal("Rock", audio.clip.name);
		Do("call SongsManager play 1");
		Assert.Contains(Get<CreadorContainerBehaviour>("Slot1").Creador.GetComponent<Animator>().state, new[] { "salsa_dancing", "samba_dancing" });
		Do("call SongsManager play 2", "call SongsManager pause", "wait 1");
		Assert.False(audio.isPlaying);
		Do("call SongsManager resume", "wait 1");
		// Pause, 1 s, resume and 1 s more leave the clip at about 1 s, because AudioSource.Advance
		// adds time only while playing.
		Assert.Equal(1, audio.time, 1);
		// Rock is expected to have ended within these 5.1 s and a different song to have started
		// by itself.
		Do("wait 5.1");
		Assert.True(audio.isPlaying);
		Assert.NotEqual("Rock", audio.clip.name);
		// Thirty random picks are expected to include Rock at least once.
		Assert.Contains("Rock", Enumerable.Range(0, 30).Select(_ => { Do("call SongsManager playRandom"); return audio.clip.name; }));
		Do("call SongsManager stop");
		Assert.False(audio.isPlaying);
		Assert.Equal(0.6f, AvatarsManager.danceSpeed);

		SpotLigthManager spots = Get<SpotLigthManager>("Spots");
		// Calls onKey 50 times and keeps the largest count of enabled spots, since a single call
		// may light fewer.
		int MostLit() => Enumerable.Range(0, 50).Max(_ => { spots.onKey(); return spots.spotLigths.Count(l => l.enabled); });
		Assert.InRange(MostLit(), 1, 4);
		ambient.dayStartHour = 24;
		Assert.InRange(MostLit(), 5, 6);
	}

	[Fact]
	public void TempoChangesSetTheDancersBlendWhenEachChangeEnds()
	{
		LoadMain();
		// Counting from play 0, speed is 0.6 at 3.9 s, 0.9 from 4.1 s to 7.8 s, then 0.3 at 8.1 s
		// and still at 9.5 s, so each change lands within those gaps.
		Do("wait 0.1", "call SongsManager stop", "call SongsManager play 0", "wait 3.9");
		Assert.Equal(0.6f, AvatarsManager.danceSpeed);
		Do("wait 0.2");
		Assert.Equal(0.9f, AvatarsManager.danceSpeed);
		Do("wait 3.7");
		Assert.Equal(0.9f, AvatarsManager.danceSpeed);
		Do("wait 0.3");
		Assert.Equal(0.3f, AvatarsManager.danceSpeed);
		Do("wait 1.4");
		Assert.Equal(0.3f, AvatarsManager.danceSpeed);
	}

	[Fact]
	public void MusicButtonPausesTheMusicStopsTheDancersAndFreezesTheKeyboardCharacter()
	{
		LoadMain();
		Do("wait 3.5");
		Animator dancer = Get<CreadorContainerBehaviour>("Slot1").Creador.GetComponent<Animator>();
		Assert.NotEqual("Idle", dancer.state);
		// Dancer speed is expected to be 0.1 + 1.9 × danceSpeed; for example 0.6 gives 1.24.
		Assert.Equal(0.1f + 1.9f * AvatarsManager.danceSpeed, dancer.speed, 3);
		// Waits 0.02 s sixty times (1.2 s in all) and reports whether KbPose2 was active after any
		// of them.
		bool PoseTwoSeen() => Enumerable.Range(0, 60).Any(_ => { Do("wait 0.02"); return Active("KbPose2"); });

		// Stopping the music is expected to set the dancer to Idle and hold the keyboard character
		// on KbPose1 until the music is restarted.
		Do("click MusicButton");
		Assert.False(Get<SongsManager>("SongsManager").Playing);
		Do("wait 1");
		Assert.Equal("Idle", dancer.state);
		Assert.False(PoseTwoSeen());
		Assert.True(Active("KbPose1"));

		Do("click MusicButton", "wait 1.1");
		Assert.True(Get<SongsManager>("SongsManager").Playing);
		Assert.NotEqual("Idle", dancer.state);
		Assert.True(PoseTwoSeen());
	}

	[Fact]
	public void TouchingOrClickingAKeyPlaysItAndTellsTheGameItsNote()
	{
		LoadMain();
		Do("wait 0.1", "touch Mi");
		// Mi logs toco:3 and Sol toco:5 below, so notes count from Do as 1.
		Assert.Contains("Mi plays Mi", output.ToString());
		Assert.Contains("toco:3", output.ToString());
		// A touch is released within the same command, while a click keeps pressed set until the
		// next frame, checked after 0.02 s.
		Assert.False(Get<AudioPlay>("Mi").pressed);
		Do("touch MusicButton");
		// Touching MusicButton is expected to add no toco line, leaving only the one from Mi.
		Assert.Single(Regex.Matches(output.ToString(), "toco"));
		Do("click Sol");
		Assert.True(Get<AudioPlay>("Sol").pressed);
		Assert.Contains("toco:5", output.ToString());
		Do("wait 0.02");
		Assert.False(Get<AudioPlay>("Sol").pressed);
	}

	[Fact]
	public void SimonPlaysEachPhaseAndTheRightRepliesWinTheLevel()
	{
		LoadMain();
		Do("wait 0.1", "call SimonLevelsManager playLevel 0");
		Assert.True(Active("gameScreen"));
		Assert.True(Active("TituloCumbia"));
		Assert.False(Active("TituloSalsa"));
		Light simon = Get<Light>("SimonLight"), player = Get<Light>("PlayerLight");
		string[] notes = { "Do", "Re", "Mi" };
		// Phase n is expected to play n notes under SimonLight and then switch to PlayerLight,
		// with RepeatButton shown only during the player's turn.
		for (int phase = 1; phase <= 3; phase++) {
			Assert.True(simon.enabled);
			Assert.False(Active("RepeatButton"));
			int before = KeyPlays();
			Until(() => player.enabled);
			Assert.Equal(phase, KeyPlays() - before);
			Assert.False(simon.enabled);
			Assert.True(Active("RepeatButton"));
			// Each reply touches the phase's first notes and then one extra Re; the level still
			// ends with 3 stars, so the extra touch is expected to cost nothing.
			Do(notes.Take(phase).Append("Re").Select(n => "touch " + n).ToArray());
			Until(() => simon.enabled || Active("NextLevelButton"));
		}
		Assert.Equal(3, PlayerPrefs.GetInt("0-0-stars"));
		Assert.True(Active("NextLevelButton"));

		Do("call SimonGameGui nextLevel");
		int started = KeyPlays();
		Until(() => player.enabled);
		// Searches only the log after the last PlayerPrefs line, written when the win was saved,
		// so the next level's first note is expected to be Mi.
		Assert.Contains("Mi plays Mi", output.ToString().Substring(output.ToString().LastIndexOf("PlayerPrefs")));
		Assert.Equal(1, KeyPlays() - started);
		Do("call SimonGameGui quitGame");
		Assert.True(Active("levelsScreen"));
		// Engine.Try prints any exception a script throws, so this checks that no script threw
		// during the whole game.
		Assert.DoesNotContain("Exception", output.ToString());
	}

	[Fact]
	public void AWrongNoteCostsALifeAndTryAgainRepeatsThePhaseOrRestartsTheLevel()
	{
		LoadMain();
		Do("wait 0.1", "call SimonLevelsManager playLevel 0");
		Light player = Get<Light>("PlayerLight");
		Until(() => player.enabled);
		Do("touch Si");
		// One wrong note is expected to hide Life3 and show TryAgainButton in place of
		// RepeatButton.
		Assert.False(Active("Life3"));
		Assert.True(Active("Life2"));
		Assert.True(Active("TryAgainButton"));
		Assert.False(Active("RepeatButton"));

		// repeatLevel replays the phase: PlayerLight goes off while the notes play, then on again
		// for the reply.
		Do("call SimonGameGui repeatLevel");
		Until(() => !player.enabled);
		Until(() => player.enabled);
		Assert.False(Active("TryAgainButton"));
		// Two more wrong notes leave no lives, and repeatLevel then restores all three.
		Do("touch Si", "touch Si");
		Assert.False(Active("Life1"));
		Do("call SimonGameGui repeatLevel");
		Assert.True(Active("Life3"));
		Until(() => player.enabled);
		Do("touch Do");
		Until(() => !player.enabled);
	}

	[Fact]
	public void WinningKeepsTheBestStars()
	{
		LoadMain();
		// A best of 3 is stored before a run that includes a wrong note; reading 3 afterwards
		// shows that a lower result does not overwrite it.
		PlayerPrefs.SetInt("1-2-stars", 3);
		Do("wait 0.1", "call SimonLevelsManager playLevel 2");
		Light player = Get<Light>("PlayerLight");
		Until(() => player.enabled);
		Do("touch Si", "call SimonGameGui repeatLevel");
		Until(() => !player.enabled);
		Until(() => player.enabled);
		Do("touch Sol");
		Until(() => !player.enabled);
		Until(() => player.enabled);
		Do("touch Sol", "touch Fa");
		Until(() => Active("NextLevelButton"));
		Assert.Equal(3, PlayerPrefs.GetInt("1-2-stars"));
	}

	[Fact]
	public void OnHomeAClickedSlotGetsANewCharacterOfTheChosenKind()
	{
		LoadMain();
		// Before home is shown, the Robot choice is expected not to replace the Bailarina in
		// Slot2.
		Do("wait 0.1", "click Slot2", "call BandManager onCharacterSelection Robot");
		Assert.Equal("Bailarina(Clone)", Get<CreadorContainerBehaviour>("Slot2").Creador.name);

		Do("call GuiManager gotoGui home", "wait 0.1");
		// Opening home is expected to clone the character buttons under the slot buttons.
		Assert.Equal("ButtonSlot1", Program.Find("RobotButton(Clone)").transform.parent.name);
		Do("click Slot1", "call BandManager onCharacterSelection Bailarina", "wait 1.1");
		CreadorBehaviour dancer = Get<CreadorContainerBehaviour>("Slot1").Creador;
		Assert.Equal("Bailarina(Clone)", dancer.name);
		// The new dancer is expected at Slot1's position, with no Robot clone left in the scene.
		Near(Program.Find("Slot1").transform.position, dancer.transform.position);
		Assert.Throws<ArgumentException>(() => Program.Find("Robot(Clone)"));
		Assert.NotEqual("Idle", dancer.GetComponent<Animator>().state);
		Do("wait 2.5", "click MusicButton", "wait 1");
		Assert.Equal("Idle", dancer.GetComponent<Animator>().state);
	}

	[Fact]
	public void BackButtonShowsAToastThenQuitsWithinASecondOnlyOnAndroid()
	{
		LoadMain();
		Do("wait 1.1", "key Escape");
		Assert.Contains("Toast: Presione ATRÁS otra vez para salir", output.ToString());
		// A second Escape 1.1 s after the first only shows the toast again, while one 0.5 s later
		// quits, so the window lies between 0.5 s and 1.1 s.
		Do("wait 1.1", "key Escape");
		Assert.Equal(2, Regex.Matches(output.ToString(), "Toast:").Count);
		Assert.False(Engine.quit);
		Do("wait 0.5", "key Escape");
		Assert.True(Engine.quit);

		Engine.quit = false;
		// Off Android, Escape is expected neither to show a toast nor to quit.
		Application.platform = RuntimePlatform.LinuxPlayer;
		Do("wait 1.1", "key Escape", "key Escape");
		Assert.False(Engine.quit);
		Assert.Equal(2, Regex.Matches(output.ToString(), "Toast:").Count);
	}

	[Fact]
	public void AppLinksOpenTheirUrlsAndInstalledAppsAreFoundOnlyOnAndroid()
	{
		// No scene is loaded here; the four logged OpenURL lines are compared as the whole of the
		// output.
		AppUtils.OpenYoutube("https://www.youtube.com/watch?v=abc");
		AppUtils.OpenAppScheme("musica");
		AppUtils.OpenStoreAndroid("com.musica.app");
		AppUtils.OpenStoreIOS("id123");
		Assert.Equal(new[] { "OpenURL https://www.youtube.com/watch?v=abc", "OpenURL musica://",
			"OpenURL market://details?id=com.musica.app", "OpenURL itms-apps://itunes.apple.com/app/id123" },
			output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries));

		// The check is expected to consult AndroidJavaObject.installedPackages, and off Android to
		// return false even for a listed package.
		Assert.False(AppUtils.IsAppInstalledAndroid("com.musica.app"));
		AndroidJavaObject.installedPackages.Add("com.musica.app");
		Assert.True(AppUtils.IsAppInstalledAndroid("com.musica.app"));
		Application.platform = RuntimePlatform.LinuxPlayer;
		Assert.False(AppUtils.IsAppInstalledAndroid("com.musica.app"));
	}

	[Fact]
	public void LerpColorFadesAfterItsDelayAndRaisesTheFinishEvent()
	{
		// Runs the same timeline forward and reversed, reloading Main each time: unchanged at 0.4
		// s, changing by 0.6 s, and by 1.9 s ending on To, or on From when reversed, with one
		// finish event.
		foreach (bool reverse in new[] { false, true }) {
			LoadMain();
			LerpColor fade = Get<LerpColor>("Splash");
			Image image = Get<Image>("Splash");
			fade.LerpOnReverse = reverse;
			int finished = 0;
			fade.LerpFinishEvent += () => finished++;
			Do("wait 0.4");
			Assert.Equal(new Color(1, 1, 1), image.color);
			Do("wait 0.2");
			Assert.NotEqual(new Color(1, 1, 1), image.color);
			Assert.Equal(0, finished);
			Do("wait 1.3");
			Assert.Equal(reverse ? fade.From : fade.To, image.color);
			Assert.Equal(1, finished);
		}
	}

	[Fact]
	public void SpinTurnsTheRatiosScaleFromTheCameraAspectAndFixedRotationStays()
	{
		LoadMain();
		Do("wait 1");
		float aspect = 1280f / 720;
		// After the one-second wait the disco ball has turned 10 degrees about y.
		Assert.Equal(10, Program.Find("DiscoBall").transform.eulerAngles.y, 1);
		// With aspect 1280/720 ≈ 1.778, the keyboard's x scale is (1.778 × 1.543 + 0.0216) × 0.4 ≈
		// 1.106 and the intro's is 21.43232 × 1.778 × 0.8 ≈ 30.48.
		Assert.Equal((aspect * 1.543f + 0.0216f) * 0.4f, Program.Find("Teclado").transform.localScale.x, 4);
		Assert.Equal(21.43232f * aspect * 0.8f, Program.Find("Intro").transform.localScale.x, 3);
		Assert.Equal(new Vector3(0, 0, 0), Program.Find("Logo").transform.eulerAngles);
	}
}
