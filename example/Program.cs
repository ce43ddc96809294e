// Does the engine's part for the game, since Unity can't run here: registers the scenes in build order,
// builds each from the game's classes with their inspector fields set, and runs frames between typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Seconds of game time per frame; "wait" turns its seconds into frames of this length, so
	/// "wait 0.7" runs 35 frames.
	/// </summary>
	const float Step = 0.02f;
	/// <summary>
	/// Key i plays Notes[i], so Key3's clips end in "F" and Key7's in "high C".
	/// </summary>
	static readonly string[] Notes = { "C", "D", "E", "F", "G", "A", "B", "high C" };
	/// <summary>
	/// Sound button i and clip i of every key in the sound scene both use set i, so in the tests
	/// the keys play bell clips after Sound2 is tapped.
	/// </summary>
	static readonly string[] Sets = { "piano", "organ", "bell" };
	/// <summary>
	/// Each title names a file under Songs/, a clip of the song scene and, by its position, the
	/// song button that picks it.
	/// </summary>
	static readonly string[] SongNames = { "Happy Birthday", "Jingle Bells", "Little Star" };
	/// <summary>
	/// The quiz's ten instruments; each gives a picture of that name and a clip of that name plus "
	/// sound".
	/// </summary>
	static readonly string[] Instruments = { "Piano", "Guitar", "Drum", "Violin", "Trumpet", "Flute", "Xylophone", "Saxophone", "Harp", "Accordion" };

	/// <summary>
	/// Loading build index 0 and running one frame builds and starts the first scene before any
	/// command is read. The loop then ends on end of input or once the game quits, and an exception
	/// from one command is printed without ending the loop.
	/// </summary>
	public static void Main()
	{
		Register();
		SceneManager.LoadScene(0);
		Engine.Frame(Step);
		string line;
		while (!Engine.quitting && (line = Console.ReadLine()) != null)
		{
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	/// <summary>
	/// List order is build order, so Loading is index 0 and Main opens it first; both piano scenes
	/// share one builder and differ only in the sound flag.
	/// </summary>
	public static void Register()
	{
		Engine.Scenes = new List<(string, Action)> { ("Loading", Loading), ("MainMenu", MainMenu), ("Piano_Play", () => Piano(false)), ("Piano_Sound", () => Piano(true)), ("AutoPlay", SongScene), ("Quiz", Quiz) };
	}

	// click NAME, wait SECONDS, scene NAME, show NAME; a click or a scene is followed by one frame.
	public static void Run(string line)
	{
		// Splitting into at most two parts keeps everything after the first space as one argument,
		// spaces included, so a name such as "RateDialogH(Clone)" reaches Find whole.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "click":
				GameObject o = Find(arg);
				// The null-conditional sends both a missing name and an object without a Button to
				// the message. Find prefers a shown object, so a hidden button is reported only
				// when no shown one has that name.
				if (o?.GetComponent<Button>() == null || !o.activeInHierarchy) Console.WriteLine("no button " + arg + " shown");
				else o.GetComponent<Button>().onClick.Invoke();
				break;
			case "wait":
				// The frame count is seconds over Step, rounded: 4.9 gives 245 frames. 0.01 gives
				// exactly 0.5, which Math.Round takes to the even 0, so no frame runs. Unlike
				// click and scene, wait adds no frame after its own.
				for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Step); i > 0; i--) Engine.Frame(Step);
				return;
			case "scene":
				SceneManager.LoadScene(arg);
				break;
			case "show":
				// show and unknown commands only print, so game time does not move.
				if (Find(arg) == null) Console.WriteLine("no object " + arg);
				else Show(Find(arg));
				return;
			default:
				Console.WriteLine("commands: click NAME, wait SECONDS, scene NAME, show NAME");
				return;
		}
		// This frame opens a scene that LoadScene left pending and runs Start, Update and due
		// timers, so what a click or load sets off is printed at once.
		Engine.Frame(Step);
	}

	// The shown object of that name before a hidden one.
	public static GameObject Find(string name)
	{
		// OrderBy is stable and sorts hidden (false) before shown. LastOrDefault therefore gives
		// the last shown object in Engine.Objects order, else the last hidden one, else null.
		return Engine.Objects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy).LastOrDefault();
	}

	/// <summary>
	/// Builds one line from the name, shown or hidden, position and rotation, then adds a part for
	/// each of Image, Text, AudioSource, Animator, GridLayoutGroup and ParticleSystem the object
	/// has.
	/// </summary>
	static void Show(GameObject o)
	{
		string s = o.name + (o.activeInHierarchy ? " shown" : " hidden") + " at " + o.transform.position + " rotation " + o.transform.eulerAngles;
		if (o.GetComponent<Image>() != null) s += ", sprite " + o.GetComponent<Image>().sprite;
		if (o.GetComponent<Text>() != null) s += ", text \"" + o.GetComponent<Text>().text + "\" colour " + o.GetComponent<Text>().color;
		if (o.GetComponent<AudioSource>() != null) s += ", clip " + o.GetComponent<AudioSource>().clip + (o.GetComponent<AudioSource>().isPlaying ? " playing" : "");
		if (o.GetComponent<Animator>() != null) s += ", animation " + o.GetComponent<Animator>().state + " " + string.Join(" ", o.GetComponent<Animator>().bools);
		if (o.GetComponent<GridLayoutGroup>() != null) s += ", cells " + o.GetComponent<GridLayoutGroup>().cellSize;
		if (o.GetComponent<ParticleSystem>() != null) s += o.GetComponent<ParticleSystem>().isPlaying ? ", effect playing" : ", effect stopped";
		Console.WriteLine(s);
	}

	/// <summary>
	/// The parent is set before SetActive, so a child's activeInHierarchy already follows its
	/// parent. SetActive(true) does nothing on a new object, which starts active. While a scene
	/// builds, Engine prints nothing and wakes nothing.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool shown = true)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.SetActive(shown);
		return o;
	}

	/// <summary>
	/// Each component made this way gets a new object of its own, named as given.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Every button gets an Image whose sprite is named after the button, so Button.image is never
	/// null for buttons made here and show always lists a sprite.
	/// </summary>
	static Button Btn(string name, Action tap = null, GameObject parent = null)
	{
		Button b = Add<Button>(name, parent);
		b.gameObject.AddComponent<Image>().sprite = new Sprite(name + " button");
		if (tap != null) b.onClick.AddListener(tap);
		return b;
	}

	// As the inspector sets a serialized field, private ones included.
	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>
	/// One named clip per name, in the same order; the clips hold no sound data.
	/// </summary>
	static AudioClip[] Clips(IEnumerable<string> names)
	{
		return names.Select(n => new AudioClip(n)).ToArray();
	}

	/// <summary>
	/// The tests expect this scene to give way to MainMenu after five seconds, even with time scale
	/// 0.
	/// </summary>
	static void Loading()
	{
		Add<LoadingScenesControll>("Loading").NextScenes = "MainMenu";
		Add<AdsController>("Ads");
	}

	static void MainMenu()
	{
		MenuDemoControl menu = Add<MenuDemoControl>("Menu");
		menu.NextScenes = "Piano_Play";
		// The loading panel starts hidden. The tests show Play loading Piano_Play directly when
		// _loading is null, and otherwise showing this panel first.
		menu._loading = Add<LoadingScenesControll>("LoadingPanel");
		menu._loading.gameObject.SetActive(false);
		menu.package1 = "com.kids.drums";
		menu.package2 = "com.kids.xylophone";
		menu.package3 = "com.kids.guitar";
		for (int i = 1; i <= 6; i++)
		{
			Button tile = Btn("btn_mg" + i);
			tile.gameObject.AddComponent<itemMoreGame>()._ani = tile.gameObject.AddComponent<Animator>();
			// Set is used for the tile images because it reaches the btn_mg fields even where they
			// are private.
			Set(menu, "btn_mg" + i, tile.image);
		}
		Btn("Play", menu.Play);
		Btn("Rate", menu.Rate);
		Btn("Quit", menu.QQQQQ);
		RateGameCallColtrol rate = Add<RateGameCallColtrol>("RateGame");
		rate.hc = Obj("RateDialogH");
		rate.vc = Obj("RateDialogV");
		// Prefabs are assets, not objects of the scene.
		Engine.Objects.Remove(rate.hc);
		Engine.Objects.Remove(rate.vc);
		Btn("RateH", () => rate.CallRate(1));
		Btn("RateV", () => rate.CallRate(2));
		Add<RotateFlareHolder>("Flare");
		anhLam light = Add<anhLam>("Light");
		light._Start = Obj("LightStart");
		light._End = Obj("LightEnd");
		// The light runs between the origin and 4 units along x; the tests find its x inside that
		// span.
		light._End.transform.position = new Vector3(4, 0, 0);
		gridControl grid = Add<gridControl>("Panel");
		grid.rctTranform = grid.gameObject.AddComponent<RectTransform>();
		// From an 800 by 200 rect, 4 cells and spacing of 10 each way, the tests expect cells of
		// 190 by 190.
		grid.rctTranform.rect = new Rect(0, 0, 800, 200);
		grid.grid = grid.gameObject.AddComponent<GridLayoutGroup>();
		grid.Count_target = 4;
		grid.deltaX = 10;
		grid.deltaY = 10;
		Button music = Btn("Music");
		music.gameObject.AddComponent<AudioSource>();
		Audio_BG_Script bg = music.gameObject.AddComponent<Audio_BG_Script>();
		// There are three tracks but four sprites: sprite 0 is the muted look and sprite k goes
		// with track k. In the tests, four taps play tracks 1 to 3 and then mute.
		bg.Sound_bg = Clips(new[] { "track 1", "track 2", "track 3" });
		bg.Music_Sp = new[] { "music off", "music 1", "music 2", "music 3" }.Select(n => new Sprite(n)).ToArray();
		music.onClick.AddListener(bg.Play_M_BG);
	}

	static void Piano(bool sound)
	{
		// The keys array index is the key number, which AutoPlay_script gets as Nodes and which a
		// song file's first line refers to.
		Play_Music[] keys = new Play_Music[8];
		for (int i = 0; i < 8; i++)
		{
			Button key = Btn("Key" + i);
			Play_Music node = keys[i] = key.gameObject.AddComponent<Play_Music>();
			node.Song = key.gameObject.AddComponent<AudioSource>();
			// With sound false, Key3 gets only "piano F". With sound true it gets "piano F",
			// "organ F" and "bell F", in Sets order.
			node.ListSong = Clips(Sets.Take(sound ? 3 : 1).Select(set => set + " " + Notes[i]));
			node.Node_down = new Sprite("key pressed");
			node.Node_up = key.image.sprite = new Sprite("key");
			// The play listener is added before Reset_Node, so one click plays the note, shows the
			// pressed sprite and puts the plain one back, in that order.
			key.onClick.AddListener(sound ? node.Load_Sound_1 : node.Load_sound);
			key.onClick.AddListener(node.Reset_Node);
		}
		Button auto = Btn("AutoPlay");
		AutoPlay_script player = auto.gameObject.AddComponent<AutoPlay_script>();
		player.Nodes = keys;
		player.Play_bt = auto.image;
		player.play = auto.image.sprite = new Sprite("play");
		player.stop = new Sprite("stop");
		// The popup is built hidden; Ok and Exit are its children, so they hide and show with it.
		player.Popup = Obj("Popup", null, false);
		Btn("Ok", player.Ok, player.Popup);
		Btn("Exit", player.Exit, player.Popup);
		auto.onClick.AddListener(player.Auto_play);
		Load_Song_Script songs = Add<Load_Song_Script>("Songs");
		songs.MenuSong = Obj("MenuSong", null, false);
		Menu_Music_Script menu = songs.MenuSong.AddComponent<Menu_Music_Script>();
		// Each song's text is read from Songs/NAME.txt beside the running program when this scene
		// is built, not when a song is chosen.
		menu.Songs = SongNames.Select(n => new TextAsset { name = n, text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Songs", n + ".txt")) }).ToArray();
		for (int i = 0; i < 3; i++)
		{
			// The copy gives each lambda its own index; the loop variable itself would be 3 by the
			// time any button is tapped.
			int id = i;
			Btn("Song" + i, () => menu.Choose_Song(id), songs.MenuSong);
		}
		Button win = Btn("Win");
		win.gameObject.AddComponent<AudioSource>();
		Audio_Win_Script effects = win.gameObject.AddComponent<Audio_Win_Script>();
		effects.Sound_Ef = Clips(new[] { "cheer", "fanfare", "applause", "fireworks" });
		ParticleSystem[] particles = new ParticleSystem[4];
		for (int i = 0; i < 4; i++)
		{
			particles[i] = Add<ParticleSystem>("Effect" + i);
			// Each effect but Effect2 gets an Obj_script with a 1.5 s stop, so in the tests
			// Effect2 alone is still playing 1.6 s after the taps.
			if (i != 2) particles[i].gameObject.AddComponent<Obj_script>().Time_stop = 1.5f;
		}
		// Set is used because it reaches My_Particle even where the field is private.
		Set(effects, "My_Particle", particles);
		win.onClick.AddListener(effects.Random_Sound);
		// Because sound sits in the loop condition, Piano_Play gets no sound buttons.
		for (int i = 0; sound && i < 3; i++)
		{
			Button b = Btn("Sound" + i);
			b.gameObject.AddComponent<AudioSource>();
			Audio_Script beat = b.gameObject.AddComponent<Audio_Script>();
			beat.index = i;
			beat.Sound_beat = new AudioClip(Sets[i] + " beat");
			b.onClick.AddListener(beat.Enter_Audio);
		}
	}

	static void SongScene()
	{
		AutoPlayController controller = Add<AutoPlayController>("Controller");
		Set(controller, "TitSong", Add<Text>("Title"));
		// Only Background0 starts shown; in the tests, choosing song 2 leaves Background2 the only
		// shown one.
		Set(controller, "BGSpine", new[] { Obj("Background0"), Obj("Background1", null, false), Obj("Background2", null, false) });
		Play_Music player = Add<Play_Music>("Player");
		player.Song = player.gameObject.AddComponent<AudioSource>();
		// With loop on and the first clip set, Play_Music.Update starts it on the first frame, so
		// the scene opens playing Happy Birthday.
		player.Song.loop = true;
		player.ListSong = Clips(SongNames);
		player.Song.clip = player.ListSong[0];
		for (int i = 0; i < 3; i++)
		{
			int id = i;
			Btn("Song" + i, () => controller.chooseSong(id));
		}
		Btn("Back", controller.Out);
	}

	static void Quiz()
	{
		QuizController quiz = Add<QuizController>("Quiz");
		quiz.AnswerBtn = new List<Image>();
		quiz.listImageAnswer = new List<Sprite>();
		quiz.relistImageAnswer = new List<Sprite>();
		quiz.MIImageToRandom = Instruments.Select(n => new Sprite(n)).ToList();
		quiz.musicalInstrumentSound = Clips(Instruments.Select(n => n + " sound")).ToList();
		quiz.SoundQues = Add<AudioSource>("Question");
		quiz.soundTOrF = Clips(new[] { "right", "wrong", "well done" }).ToList();
		quiz.AudioTOrF = Add<AudioSource>("Feedback");
		// The Next button's Animator is the one whose "Active" bool the tests read after a right
		// answer.
		quiz.BtnNext = Btn("Next", quiz.restartQuiz).gameObject.AddComponent<Animator>();
		for (int i = 0; i < 9; i++)
		{
			Button answer = Btn("Answer" + i);
			btnQuizCtrl check = answer.gameObject.AddComponent<btnQuizCtrl>();
			check.AnswerText = Add<Text>("AnswerText" + i, answer.gameObject);
			// Each answer's tick and cross are children that start hidden.
			check._True = Obj("Tick" + i, answer.gameObject, false);
			check._False = Obj("Cross" + i, answer.gameObject, false);
			answer.onClick.AddListener(check.selectBtn);
			// Images go in button order, so AnswerBtn[i] is the picture of Answer i.
			quiz.AnswerBtn.Add(answer.image);
		}
		Btn("Replay", quiz.replaySoundQues);
		Btn("Home", quiz.backHome);
	}
}
