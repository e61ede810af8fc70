/*
 * Builds each scene in code: Obj and Add create named objects and components at local positions,
 * and each builder then wires the objects to each other through their public fields. Loading sets
 * up only the loader. Main connects the cameras, the GUI screens, the music and band, and the
 * Simon piano game, in that order, passing each manager to the components that call it. Characters
 * and character buttons become prefabs through Engine.Prefab. The band slots place their own
 * copies of those prefabs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The two scenes, as a Unity scene would hold them: the game's scripts with their fields set as an inspector would.
// Missing art stays blank: objects have no sprites or models, clips are silent.
public static class Scenes
{
	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent; with a
	/// null parent the object is a root and its local position is its world position.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, Transform parent = null)
	{
		var g = new GameObject(name);
		g.transform.SetParent(parent);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Each component gets its own new object, always at z 0.
	/// </summary>
	static T Add<T>(string name, float x = 0, float y = 0, Transform parent = null) where T : Component, new()
		=> Obj(name, x, y, 0, parent).AddComponent<T>();

	/// <summary>
	/// Mono clips at 44100 samples a second: Clip("Cumbia", 10) holds 441000 samples.
	/// </summary>
	static AudioClip Clip(string name, int seconds) => AudioClip.Create(name, seconds * 44100, 1, 44100, false);

	public static void Loading()
	{
		LoadManager load = Add<LoadManager>("LoadManager");
		Animator mundo = load.gameObject.AddComponent<Animator>();
		mundo.state = "MundoIntro";
		mundo.controller["Reverse"] = "MundoOutro";
		load.cargandoText = Add<Text>("Cargando", 0, -2);
		load.cargandoText.text = "CARGANDO";
		// The text gets its own Animator, with the same Reverse entry as the animator on the
		// LoadManager object.
		load.textCargando = load.cargandoText.gameObject.AddComponent<Animator>();
		load.textCargando.controller["Reverse"] = "MundoOutro";
		// The loader's target must match the name registered for Main in Program.Start.
		load.sceneNameToLoad = "Main";
	}

	// Screens lie along x: start at 0, game at 20, levels at 40, home at 60; the GUI of each screen at y 100.
	public static void Main()
	{
		Camera cam = Add<Camera>("GameCamera");
		InputTouchManager touches = cam.gameObject.AddComponent<InputTouchManager>();
		// The touch manager gets the same camera that carries it.
		touches.camera = cam;
		touches.allowMouseTouch = true;
		Camera guiCam = Add<Camera>("GuiCamera");

		CameraManager cameras = Add<CameraManager>("CameraManager");
		cameras.cameraTransform = cam.transform;
		// One camera point and one look-at point per screen; the camera points sit at z -10, in
		// front of the screens.
		cameras.cameraPath = new[] { 0, 20, 40, 60 }.Select(x => Obj("CamPath" + x, x, 0, -10).transform).ToArray();
		cameras.lookAtPath = new[] { 0, 20, 40, 60 }.Select(x => Obj("LookPath" + x, x, 1).transform).ToArray();
		cameras.lookAtTransform = Obj("CamLookAt").transform;
		// One fraction per path point, spread evenly over 0 to 1.
		cameras.cameraPositions = new[] { 0f, 1 / 3f, 2 / 3f, 1f };
		cameras.transitionTime = 1;
		cameras.Easing = CEasings.Functions.QuadraticInOut;

		GuiManager gui = Add<GuiManager>("GuiManager");
		gui.gameCameraManager = cameras;
		gui.GuiCameraTransform = guiCam.transform;
		gui.GuiCameraLookatTransform = Obj("GuiLookAt", 0, 100).transform;
		gui.GuiScreens = new[] { Screen("start", 0), Screen("game", 1), Screen("levels", 2), Screen("home", 3) };
		gui.Easing = iTween.EaseType.easeInOutQuad;
		Transform startScreen = gui.GuiScreens[0].screen.transform, gameScreen = gui.GuiScreens[1].screen.transform;
		Transform homeScreen = gui.GuiScreens[3].screen.transform;

		MoveCamera move = Add<MoveCamera>("MoveCamera", 5, 3);
		// The collider gives OnMouseDown something to hit.
		move.gameObject.AddComponent<BoxCollider>();
		move.cameraManager = cameras;
		// 2 is the camera index of the levels screen, at x 40.
		move.targetPosition = 2;
		PutOnPathExample follower = Add<PutOnPathExample>("PathFollower");
		// Three points running from (-5, -3) up through the origin and down to (5, -3).
		follower.path = new[] { Obj("Path0", -5, -3).transform, Obj("Path1", 0, 0).transform, Obj("Path2", 5, -3).transform };

		// From opaque black to fully transparent white, starting after half a second; Unity's
		// three-argument Color has alpha 1.
		LerpColor fade = Add<Image>("Splash", 0, 0, startScreen).gameObject.AddComponent<LerpColor>();
		fade.From = new Color(0, 0, 0);
		fade.To = new Color(1, 1, 1, 0);
		fade.DelayLerp = 0.5f;
		Add<IntroApiRatio>("Intro", 0, 2, startScreen).cam = cam;
		Add<FixedRotation>("Logo", 0, 3);
		Add<Spin>("DiscoBall", 60, 4);
		Add<TriggerOnKey>("TriggerOnKey");
		// ShowToastScript sits on the GlobalManager object and reaches the Android stub.
		Add<GlobalManager>("GlobalManager").gameObject.AddComponent<ShowToastScript>();

		// Music player and band
		SongsManager songs = Add<SongsManager>("SongsManager");
		songs.gameObject.AddComponent<AudioSource>();
		// Cumbia speeds or slows the dance between 2 and 4 s and between 6 and 8 s, and Salsa
		// fires two dance triggers. Rock keeps the defaults: an empty tempoChanges array and a
		// null danceTriggers.
		songs.songs = new List<Song> {
			new Song { clip = Clip("Cumbia", 10), tempoChanges = new[] {
				new Song.TempoChange { startTime = 2, endTime = 4, blend = 0.9f }, new Song.TempoChange { startTime = 6, endTime = 8, blend = 0.3f } } },
			new Song { clip = Clip("Salsa", 8), danceTriggers = new[] { "salsa_dancing", "samba_dancing" } },
			new Song { clip = Clip("Rock", 6) } };
		songs.songsButtons = Add<GAui>("SongButtons", 0, -4, homeScreen);
		// The song buttons start hidden on the home screen.
		songs.songsButtons.gameObject.SetActive(false);
		songs.spotLigthManager = Add<SpotLigthManager>("Spots", 60, 4);
		songs.spotLigthManager.ambientLigths = Add<AmbientLigthManager>("AmbientLights");
		// i * 2 - 7 for i = 1 to 6 gives local x -5, -3, -1, 1, 3, 5; under Spots at x 60, that is
		// world x 55 to 65.
		songs.spotLigthManager.spotLigths = Enumerable.Range(1, 6).Select(i => Add<Light>("Spot" + i, i * 2 - 7, 0, songs.spotLigthManager.transform)).ToArray();
		songs.avatarsManager = Add<AvatarsManager>("AvatarsManager");

		StopPauseBtn music = Add<StopPauseBtn>("MusicButton", 66, -4);
		// OnMouseDown on StopPauseBtn needs this collider.
		music.gameObject.AddComponent<BoxCollider>();
		music.songsManager = songs;
		KbChar kb = Add<KbChar>("KbChar", 54, -4);
		// Both poses start at KbChar's own position.
		kb.pos1 = Obj("KbPose1", 0, 0, 0, kb.transform);
		kb.pos2 = Obj("KbPose2", 0, 0, 0, kb.transform);
		kb.musicButton = music;

		// Each character is built once and stored as a prefab, and Program.Find also searches the
		// prefabs.
		GameObject robot = Character("Robot"), bailarina = Character("Bailarina");
		BandManager band = Add<BandManager>("BandManager");
		band.guiManager = gui;
		// The two slots flank the home screen at x 57 and 63; the BandManager gets the same two
		// objects in the same order.
		songs.avatarsManager.band = new[] { Slot("Slot1", 57, band, robot, music), Slot("Slot2", 63, band, bailarina, music) };
		band.characterPlaceHolders = songs.avatarsManager.band.Select(s => s.gameObject).ToArray();
		Characterselecion selection = Add<Characterselecion>("Characterselecion", 0, -3, homeScreen);
		// Button ids 1 and 2 follow the order of the placeholders, which sit at local x -2 and 2.
		selection.chacarterButtonPrefabs = new[] { CharacterButton(1, robot), CharacterButton(2, bailarina) };
		selection.chacarterButtonPlaceHolders = new[] { Obj("ButtonSlot1", -2, 0, 0, selection.transform), Obj("ButtonSlot2", 2, 0, 0, selection.transform) };

		// Piano and Simon game
		SimonGameManager simon = Add<SimonGameManager>("SimonGameManager");
		SimonKeyboard keyboard = Add<SimonKeyboard>("Teclado", 20, -3);
		keyboard.gameObject.AddComponent<TecladoRatio>().cam = cam;
		keyboard.gameManager = simon;
		// The seven keys get local x -3 to 3 under Teclado, at world x 17 to 23 near the game
		// screen.
		keyboard.keys = new[] { "Do", "Re", "Mi", "Fa", "Sol", "La", "Si" }.Select((note, i) => Key(note, i - 3, keyboard.transform)).ToArray();
		simon.teclado = keyboard;
		simon.simonTurnLight = Add<Light>("SimonLight", 18, 3);
		simon.playerTurnLight = Add<Light>("PlayerLight", 22, 3);
		// Levels below use only songId 0 and 1, which line up with these two titles and with the
		// first two songs.
		simon.titles = new[] { Obj("TituloCumbia", 0, 4, 0, gameScreen), Obj("TituloSalsa", 0, 4, 0, gameScreen) };
		simon.lifeCounter = Add<LifeCounter>("LifeCounter", 4, 4, gameScreen);
		simon.lifeCounter.bg = Obj("LifeBg", 0, 0, 0, simon.lifeCounter.transform);
		// Three life markers at local x 1, 2 and 3.
		simon.lifeCounter.lifes = new[] { 1, 2, 3 }.Select(i => Obj("Life" + i, i, 0, 0, simon.lifeCounter.transform)).ToArray();
		gui.gameManager = simon;

		SimonGameGui simonGui = Add<SimonGameGui>("SimonGameGui");
		simonGui.guiManager = gui;
		simonGui.gameManager = simon;
		// Try again, next level and repeat sit at x -2, 0 and 2 along the bottom of the game
		// screen.
		simonGui.tryAgainButton = Add<ScaleShowHide>("TryAgainButton", -2, -4, gameScreen).gameObject;
		simonGui.nextLevelButton = Add<ScaleShowHide>("NextLevelButton", 0, -4, gameScreen).gameObject;
		simonGui.repeatButton = Add<ScaleShowHide>("RepeatButton", 2, -4, gameScreen).gameObject;
		simon.gameGui = simonGui;

		SimonLevelsManager levels = Add<SimonLevelsManager>("SimonLevelsManager");
		levels.guiManager = gui;
		levels.gameManager = simon;
		// The numbers after the tempo become the notes: Level(0, 0.5f, 1, 2, 3) is songId 0, tempo
		// 0.5 and notes {1, 2, 3}.
		levels.levels = new[] { Level(0, 0.5f, 1, 2, 3), Level(0, 0.4f, 3, 0, 1, 5, 3), Level(1, 0.3f, 5, 4), Level(1, 0.3f, 5, 6, 0, 7) };
		simonGui.levelManager = levels;
	}

	static GuiManager.GuiScreen Screen(string id, int position)
	{
		// For example, ("home", 3) puts the screen at x 60, y 100, with its camera 10 units in
		// front. Only the start screen begins active.
		GameObject screen = Obj(id + "Screen", position * 20, 100);
		screen.SetActive(id == "start");
		return new GuiManager.GuiScreen { id = id, gameCameraPos = position, screen = screen,
			camPosition = Obj(id + "Cam", position * 20, 100, -10).transform, camLookAt = Obj(id + "LookAt", position * 20, 100).transform };
	}

	static GameObject Character(string name)
	{
		CreadorBehaviour character = Add<CreadorBehaviour>(name);
		// Each character gets an Animator that carries a DanceAnimationState.
		character.gameObject.AddComponent<Animator>().behaviours.Add(new DanceAnimationState());
		return Engine.Prefab(character.gameObject);
	}

	static CreadorContainerBehaviour Slot(string name, float x, BandManager band, GameObject character, StopPauseBtn music)
	{
		CreadorContainerBehaviour slot = Add<CreadorContainerBehaviour>(name, x, -2);
		// A 2 by 3 by 1 box, so clicks on the character's area reach the slot.
		slot.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 3, 1);
		slot.gameObject.AddComponent<CharacterPlaceHolder>().bandManager = band;
		// Each slot gets its own copy of the prefab, so musicBtn is set on the copy and not on the
		// prefab.
		slot.Creador = Object.Instantiate(character).GetComponent<CreadorBehaviour>();
		// SetParent keeps the world position by default, so the copy is then moved to the slot's
		// origin.
		slot.Creador.transform.SetParent(slot.transform);
		slot.Creador.transform.localPosition = new Vector3(0, 0, 0);
		slot.Creador.musicBtn = music;
		return slot;
	}

	static GameObject CharacterButton(int id, GameObject character)
	{
		CharacterButton button = Add<CharacterButton>(character.name + "Button");
		button.id = id;
		button.CharacterPrefab = character;
		return Engine.Prefab(button.gameObject);
	}

	static SimonKey Key(string note, float x, Transform keyboard)
	{
		SimonKey key = Add<SimonKey>(note, x, 0, keyboard);
		key.gameObject.layer = LayerMask.NameToLayer("teclas");
		key.gameObject.AddComponent<BoxCollider>();
		key.gameObject.AddComponent<AudioSource>().clip = Clip(note, 1);
		// The key keeps its AudioPlay, which plays the note clip from the AudioSource above.
		key.audioPlayScript = key.gameObject.AddComponent<AudioPlay>();
		return key;
	}

	static SimonLevelsManager.Level Level(int song, float tempo, params int[] notes)
		=> new SimonLevelsManager.Level { songId = song, tempo = tempo, notes = notes };
}
