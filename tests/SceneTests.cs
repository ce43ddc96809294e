/*
 * Drives the example's scenes through Program.Run and checks what was printed and the state left
 * behind. Engine, PlayerPrefs, Time, the ad fill flag and the app list are static and shared, so
 * the constructor resets them and the assembly runs tests one at a time. Run swaps the console for
 * a buffer, so each call returns only the output of its own commands. Every test but the
 * text-helper one starts with a scene command, and that load destroys each object not kept from
 * the test before.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using DarkTonic.MasterAudio;
using SDK.Api;
using SDK.Net.Response;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job through the scenes as the example builds them, with the example's own commands.
public class SceneTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this reset runs before every one. Register runs
	/// again because Engine.Scenes is static.
	/// </summary>
	public SceneTests()
	{
		PlayerPrefs.DeleteAll();
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Time.timeScale = 1;
		InterstitialAdControl.fill = true;
		ConstantSdk.listMoreApp = null;
		Engine.quitting = false;
		Program.Register();
	}

	// What the commands printed.
	static string Run(params string[] commands)
	{
		StringWriter output = new StringWriter();
		// The console stays redirected after the call; the next Run replaces the writer.
		Console.SetOut(output);
		foreach (string command in commands) Program.Run(command);
		return output.ToString();
	}

	/// <summary>
	/// Throws NullReferenceException when no object has the name; where several do, the shown one
	/// is used.
	/// </summary>
	static T Get<T>(string name) => Program.Find(name).GetComponent<T>();
	/// <summary>
	/// Also false for a name that no object has.
	/// </summary>
	static bool Shown(string name) => Program.Find(name)?.activeInHierarchy == true;
	static string Sprite(string name) => Get<Image>(name).sprite.name;
	/// <summary>
	/// Keeps each line that holds the text anywhere, not only at its start.
	/// </summary>
	static string[] Lines(string output, string part) => output.Split('\n').Where(l => l.Contains(part)).ToArray();

	// Three apps for the SDK's list, each with a 64x32 PNG icon.
	static void ListApps()
	{
		string icon = Path.Combine(Path.GetTempPath(), "icon.png");
		// Only 24 bytes are written: the WWW stub reads four bytes at offset 16 and four at 20,
		// and needs nothing beyond them.
		File.WriteAllBytes(icon, new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 64, 0, 0, 0, 32 });
		// An absolute file URI lets the WWW stub turn it back into a local path; the three urls
		// end in 1, 2 and 3.
		ConstantSdk.listMoreApp = Enumerable.Range(1, 3).Select(i => new MoreApp { icon = new Uri(icon).AbsoluteUri, url = "https://apps.example/" + i }).ToList();
	}

	[Fact]
	public void Countdown_opens_the_next_scene_after_five_seconds_of_real_time()
	{
		Run("scene Loading");
		// With time scale 0, Time.deltaTime is 0 and Invoke timers never count down, so reaching
		// MainMenu needs a countdown on unscaled time. 4.9 s is 245 frames; 0.2 s more passes 5 s.
		Time.timeScale = 0;
		Run("wait 4.9");
		Assert.Equal("Loading", Engine.ActiveScene);
		Run("wait 0.2");
		Assert.Equal("MainMenu", Engine.ActiveScene);
	}

	[Fact]
	public void Ad_readiness_follows_the_last_load()
	{
		// SDK loads are scheduled with no wait, so two frames of 0.02 s are enough for the answer
		// to arrive.
		Run("scene Loading", "wait 0.04");
		Assert.True(AdsController.instance.show);
		// With fill off, the next load answers through AdError, and show must turn false.
		InterstitialAdControl.fill = false;
		AdsController.instance.loadAdsBackToMenu();
		Run("wait 0.04");
		Assert.False(AdsController.instance.show);
	}

	[Fact]
	public void Play_opens_the_piano_at_once_or_after_the_loading_panel()
	{
		Run("scene MainMenu");
		// Without a panel, Play must load the piano at once. With one, it shows the panel and
		// stops time, and 5.1 s (255 frames) then reaches the piano.
		Get<MenuDemoControl>("Menu")._loading = null;
		Run("click Play");
		Assert.Equal("Piano_Play", Engine.ActiveScene);
		Run("scene MainMenu", "click Play");
		Assert.True(Shown("LoadingPanel"));
		Assert.Equal(0, Time.timeScale);
		Run("wait 5.1");
		Assert.Equal("Piano_Play", Engine.ActiveScene);
	}

	[Fact]
	public void More_games_tiles_open_store_pages_without_the_list_and_the_apps_with_it()
	{
		// Without an app list, btn_mg5 opens the store page of package2. With three apps, tile 6
		// opens app 3 and shares tile 3's sprite, so tile n uses app (n − 1) mod 3 + 1, as tile 1
		// opening app 1 in the last test agrees. The sprite rect takes the icon's 64 by 32.
		Assert.Equal(new[] { "open market://details?id=com.kids.xylophone&referrer=utm_source%3DReal_Pink_Piano" }, Lines(Run("scene MainMenu", "wait 5.1", "click btn_mg5"), "open "));
		ListApps();
		Assert.Equal(new[] { "open https://apps.example/3" }, Lines(Run("scene MainMenu", "wait 5.1", "click btn_mg6"), "open "));
		Assert.Equal("icon.png", Sprite("btn_mg3"));
		Assert.Same(Get<Image>("btn_mg3").sprite, Get<Image>("btn_mg6").sprite);
		Assert.Equal(new Rect(0, 0, 64, 32), Get<Image>("btn_mg6").sprite.rect);
	}

	[Fact]
	public void Rate_asks_the_sdk_and_opens_the_dialog_in_its_form()
	{
		// RateH and RateV each clone their own dialog, so tapping one shows only its form.
		Assert.Contains("rate this game in the store", Run("scene MainMenu", "click Rate", "click RateH"));
		Assert.True(Shown("RateDialogH(Clone)"));
		Assert.False(Shown("RateDialogV(Clone)"));
		Run("click RateV");
		Assert.True(Shown("RateDialogV(Clone)"));
	}

	[Fact]
	public void Quit_ends_the_game()
	{
		Assert.Contains("quit", Run("scene MainMenu", "click Quit"));
		Assert.True(Engine.quitting);
	}

	[Fact]
	public void Menu_tiles_ring_after_their_delay_while_the_flare_turns_and_the_light_sweeps()
	{
		// After the scene's frame and 35 more (0.72 s), every tile is still idle and the light is
		// partway along x.
		Run("scene MainMenu", "wait 0.7");
		Assert.All(Enumerable.Range(1, 6), i => Assert.Equal("idle", Get<Animator>("btn_mg" + i).state));
		Assert.InRange(Program.Find("Light").transform.position.x, 1.4f, 1.5f);
		Run("wait 1.4");
		Assert.All(Enumerable.Range(1, 6), i => Assert.Equal("rung", Get<Animator>("btn_mg" + i).state));
		Assert.InRange(Program.Find("Light").transform.position.x, 0f, 0.5f);
		Vector3 turn = Program.Find("Flare").transform.eulerAngles;
		// 106 Updates of 0.02 s make 2.12 s, so these angles equal 30, 60 and 12 degrees a second,
		// turned backwards.
		Assert.Equal(new[] { -63.6, -127.2, -25.44 }, new double[] { turn.x, turn.y, turn.z }, (a, b) => Math.Abs(a - b) < 0.1);
	}

	[Fact]
	public void Grid_cells_are_sized_from_the_panel()
	{
		Run("scene MainMenu");
		Assert.Equal(new Vector2(190, 190), Get<GridLayoutGroup>("Panel").cellSize);
	}

	[Fact]
	public void Music_button_plays_three_tracks_in_turn_then_mutes()
	{
		// Four taps give three tracks and then a mute; a fifth tap unmutes with track 1's sprite.
		string output = Run("scene MainMenu", "click Music", "click Music", "click Music", "click Music");
		Assert.Equal(new[] { "Music plays track 1", "Music plays track 2", "Music plays track 3" }, Lines(output, " plays "));
		Assert.True(Get<AudioSource>("Music").mute);
		Assert.Equal("music off", Sprite("Music"));
		Run("click Music");
		Assert.False(Get<AudioSource>("Music").mute);
		Assert.Equal("music 1", Sprite("Music"));
	}

	[Fact]
	public void Key_tap_plays_its_note_and_shows_it_pressed_then_released()
	{
		// The exact order holds because both listeners run in the one click: play, pressed sprite,
		// then the plain sprite.
		Assert.Contains("Key3 plays piano F\nKey3 sprite key pressed\nKey3 sprite key\n", Run("scene Piano_Play", "click Key3"));
	}

	[Fact]
	public void Sound_button_plays_its_beat_and_the_keys_then_play_its_sound()
	{
		// Sound2 picks set 2, bell, so Key0 then plays "bell C" instead of piano.
		string output = Run("scene Piano_Sound", "click Sound2", "click Key0");
		Assert.Contains("Sound2 plays bell beat", output);
		Assert.Contains("Key0 plays bell C", output);
	}

	[Fact]
	public void Song_is_chosen_through_the_popup_and_menu_and_read_after_the_reload()
	{
		Run("scene Piano_Play", "click AutoPlay");
		Assert.True(Shown("Popup"));
		Run("click Exit");
		Assert.False(Shown("Popup"));
		Run("click AutoPlay", "click Ok");
		Assert.True(Shown("MenuSong"));
		Assert.False(Shown("Popup"));
		// Choosing reloads the same scene, so the output names Piano_Play again, and the rebuilt
		// MenuSong starts hidden. Song1's first line holds 25 key numbers.
		Assert.Contains("scene Piano_Play", Run("click Song1"));
		Assert.Equal(25, Load_Song_Script.instance.Count_Node);
		Assert.Equal("2 2 2 2 2 2 2 4 0 1", string.Join(" ", Load_Song_Script.instance.List_Node.Take(10)));
		Assert.StartsWith("0 0.3 0.3 0.6 ", PlayerPrefs.GetString(Menu_Music_Script.Key_timenode));
		Assert.False(Shown("MenuSong"));
	}

	[Fact]
	public void Auto_play_plays_the_whole_song_with_the_chosen_sound_then_rewinds()
	{
		// Song2 with Sound1 plays Little Star on organ; 20 s is 1000 frames, enough for the whole
		// song.
		string output = Run("scene Piano_Sound", "click AutoPlay", "click Ok", "click Song2", "click Sound1", "click AutoPlay", "wait 20");
		Assert.Contains("AutoPlay sprite stop", output);
		string[] played = Lines(output, " plays ").Where(l => l.StartsWith("Key")).ToArray();
		// Characters 0 to 2 of each line are "Key", so Substring(3, 1) is the key number that the
		// song file lists.
		Assert.Equal(Load_Song_Script.instance.List_Node, played.Select(l => l.Substring(3, 1)));
		Assert.All(played, l => Assert.Contains(" plays organ ", l));
		// "key pressed" lines also contain "sprite key", so the difference counts only releases:
		// one per note played.
		Assert.Equal(played.Length, Lines(output, "sprite key").Length - Lines(output, "key pressed").Length);
		Assert.Equal("play", Sprite("AutoPlay"));
		Assert.Equal(0, AutoPlay_script.Instance.index);
		Assert.All(Enumerable.Range(0, 8), i => Assert.Equal("key", Sprite("Key" + i)));
	}

	[Fact]
	public void Auto_play_releases_each_note_before_the_next_and_pauses_and_resumes_where_it_was()
	{
		// The song's delays keep their point on a device whose locale writes a comma.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Run("scene Piano_Play", "click AutoPlay", "click Ok", "click Song0");
		// 0.16 s is 8 frames; exactly one note plays and Key0 is still pressed.
		Assert.Single(Lines(Run("click AutoPlay", "wait 0.16"), " plays "));
		Assert.Equal("key pressed", Sprite("Key0"));
		// The next 5 frames release the note without playing; the 5 after that play it.
		Assert.Empty(Lines(Run("wait 0.1"), " plays "));
		Assert.Equal("key", Sprite("Key0"));
		Assert.Equal(new[] { "Key0 plays piano C" }, Lines(Run("wait 0.1"), " plays "));
		// The tap pauses play; nothing sounds for 2 s, and the next tap resumes with the following
		// note, Key1.
		Assert.Empty(Lines(Run("click AutoPlay", "wait 2"), " plays "));
		Assert.Equal("play", Sprite("AutoPlay"));
		Assert.Equal(new[] { "Key1 plays piano D" }, Lines(Run("click AutoPlay"), " plays "));
		// Stopped and started again before the next note is due: each note plays once, in order.
		Assert.Equal(new[] { "Key0 plays piano C", "Key3 plays piano F", "Key2 plays piano E" }, Lines(Run("click AutoPlay", "click AutoPlay", "wait 1.3"), " plays "));
	}

	[Fact]
	public void Win_taps_play_the_effects_in_turn_and_all_but_effect_2_stop_by_themselves()
	{
		string output = Run("scene Piano_Play", "click Win", "click Win", "click Win", "click Win");
		// Each tap plays the next clip, starting from index 1 and wrapping back to cheer at 0.
		Assert.Equal(new[] { "Win plays fanfare", "Win plays applause", "Win plays fireworks", "Win plays cheer" }, Lines(output, " plays "));
		Assert.Equal(new[] { "Effect1", "Effect2", "Effect3", "Effect0" }, Lines(output, "effect started").Select(l => l.Split(' ')[0]));
		Run("wait 1.6");
		// 1.6 s is 80 frames, past the 1.5 s stop of every effect except Effect2.
		Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(0, 4).Select(i => Get<ParticleSystem>("Effect" + i).isPlaying));
	}

	[Fact]
	public void Song_scene_switches_song_with_an_ad_and_back_shows_its_ad_and_opens_the_menu()
	{
		string output = Run("scene AutoPlay", "click Song2");
		// The looping player starts Happy Birthday on the first frame; Song2 then switches to
		// Little Star.
		Assert.Equal(new[] { "Player plays Happy Birthday", "Player plays Little Star" }, Lines(output, " plays "));
		Assert.Equal("Now playing: Little Star", Get<Text>("Title").text);
		Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(i => Shown("Background" + i)));
		Assert.Contains("ad shown: game_over", output);
		Assert.Contains("ad shown: back_to_menu", Run("click Back"));
		Assert.Equal("MainMenu", Engine.ActiveScene);
	}

	[Fact]
	public void Quiz_plays_a_sound_and_shows_nine_different_pictures_with_its_own()
	{
		string output = Run("scene Quiz", "click Replay");
		string sound = Get<AudioSource>("Question").clip.name;
		string[] pictures = Enumerable.Range(0, 9).Select(i => Sprite("Answer" + i)).ToArray();
		// Nine distinct pictures out of ten instruments, one of them the instrument whose sound is
		// asked.
		Assert.Equal(9, pictures.Distinct().Count());
		Assert.Contains(sound.Replace(" sound", ""), pictures);
		// One play comes from the question at the start, the other from Replay.
		Assert.Equal(2, Lines(output, "Question plays " + sound).Length);
	}

	[Fact]
	public void Quiz_judges_one_answer_at_a_time_and_reopens_after_a_wrong_one()
	{
		Run("scene Quiz");
		string right = QuizController.instance.listImageAnswer[0].name;
		// false sorts before true, so the wrong answers come first and the right one is order[8].
		int[] order = Enumerable.Range(0, 9).OrderBy(i => Sprite("Answer" + i) == right).ToArray();
		// The second tap comes while the first answer is being judged, so only one "wrong" is
		// heard.
		Assert.Single(Lines(Run("click Answer" + order[0], "click Answer" + order[1]), "Feedback plays wrong"));
		Assert.Equal(Color.red, Get<Text>("AnswerText" + order[0]).color);
		Assert.True(Shown("Cross" + order[0]));
		Assert.Equal("", Get<Text>("AnswerText" + order[1]).text);
		// 2 s is 100 frames, enough for the wrong answer's marks and text to clear and the
		// question to unmute.
		Run("wait 2");
		Assert.False(Shown("Cross" + order[0]));
		Assert.Equal("", Get<Text>("AnswerText" + order[0]).text);
		Assert.False(Get<AudioSource>("Question").mute);
		string output = Run("click Answer" + order[8], "wait 2");
		Assert.Equal(new[] { "Feedback plays right", "Feedback plays well done" }, Lines(output, "Feedback plays"));
		Assert.Equal(right, Get<Text>("AnswerText" + order[8]).text);
		Assert.Equal(Color.green, Get<Text>("AnswerText" + order[8]).color);
		Assert.True(Shown("Tick" + order[8]));
		Assert.True(Get<Animator>("Next").bools["Active"]);
	}

	[Fact]
	public void Every_fourth_next_shows_an_ad_and_home_shows_one_and_opens_the_menu()
	{
		string output = Run("scene Quiz", "click Next", "click Next", "click Next");
		// The scene load and each of the three Next taps print one "scene Quiz" line, so each Next
		// reloads the quiz.
		Assert.Equal(4, Lines(output, "scene Quiz").Length);
		Assert.DoesNotContain("ad shown", output);
		// The fourth Next shows the ad and the fifth does not, so an ad comes with every fourth
		// tap.
		Assert.Contains("ad shown: game_over", Run("click Next"));
		Assert.DoesNotContain("ad shown", Run("click Next"));
		Assert.Contains("ad shown: back_to_menu", Run("click Home"));
		Assert.Equal("MainMenu", Engine.ActiveScene);
	}

	[Fact]
	public void Text_helpers_trim_and_escape_each_unsafe_character_once()
	{
		Assert.Equal("", UtilStrings.TrimSpace(null));
		Assert.Equal("", UtilStrings.TrimSpace(""));
		Assert.Equal("a b", UtilStrings.TrimSpace(" a b\t"));
		Assert.Equal("", UtilStrings.ReplaceUnsafeChars(""));
		Assert.Throws<NullReferenceException>(() => UtilStrings.ReplaceUnsafeChars(null));
		// Each unsafe character is escaped once; the & in the input does not turn the new &quot;
		// into &amp;quot;.
		Assert.Equal("Tom&apos;s &quot;A&amp;B&quot;", UtilStrings.ReplaceUnsafeChars("Tom's \"A&B\""));
	}

	[Fact]
	public void After_the_loading_panel_game_time_runs_again()
	{
		Run("scene MainMenu", "click Play", "wait 5.1", "click AutoPlay", "click Ok", "click Song0", "click AutoPlay");
		// Play stopped time for the loading panel; more than one note in 1 s shows the time scale
		// is back.
		Assert.True(Lines(Run("wait 1"), " plays ").Length > 1);
	}

	[Fact]
	public void A_tile_tap_opens_its_page_once_after_many_refreshes_of_either_branch()
	{
		// 10.1 s is 505 frames of tile refreshes, yet a tap still opens exactly one page in either
		// branch.
		Assert.Single(Lines(Run("scene MainMenu", "wait 10.1", "click btn_mg1"), "open "));
		ListApps();
		Assert.Equal(new[] { "open https://apps.example/1" }, Lines(Run("wait 10", "click btn_mg1"), "open "));
	}
}
