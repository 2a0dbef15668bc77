/*
 * Tests the menu scenes, the MxAudioManager API and MxUtils.Vector2Angle. Menu tests drive the
 * game through Play and compare its logged output; audio tests read the manager's private channel
 * and clip lists by reflection.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuLoadsTheClipsOnceAndLoopsBgmOnMusicChannel0()
	{
		// Going to the select menu and back does not reload the clips. Music channel 0 still loops
		// bgm.
		Play.Start("down BtnPlay", "up BtnPlay", "wait 1", "back", "wait 0.5");
		Assert.Equal("LoadLevel MainMenu", Play.Lines[^1]);
		Assert.Equal(6, Play.Field<List<string>>(MxAudioManager.Instance, "m_audioList").Count);
		AudioSource t_music = Play.Field<List<AudioSource>>(MxAudioManager.Instance, "m_musicSource")[0];
		Assert.True(t_music.clip.name == "bgm" && t_music.loop && t_music.isPlaying);
	}

	[Fact]
	public void PlayClicksAndLoadsSelectMenu()
	{
		Play.Start("down BtnPlay", "up BtnPlay", "wait 1");
		// The exact log order: the menu loads, bgm starts, the button click plays, and only then
		// does the next scene load.
		Assert.Equal(new[] { "LoadLevel MainMenu", "Play bgm loop", "PlayOneShot button", "LoadLevel SelectMenu" }, Play.Lines);
	}

	[Fact]
	public void RateOpensTheGamesStorePageAndMoreTheStoreSearch()
	{
		Play.Start("down BtnRate", "up BtnRate", "wait 0.5", "down BtnMore", "up BtnMore", "wait 0.5");
		string[] t_urls = Play.Lines.Where(p_l => p_l.StartsWith("OpenURL ")).ToArray();
		Assert.Equal(2, t_urls.Length);
		Assert.Contains("/store/apps/details?id=", t_urls[0]);
		Assert.Contains("/store/search?q=", t_urls[1]);
	}

	[Fact]
	public void BackKeyOnTheMainMenuQuits()
	{
		// Back on the main menu quits at once, both in the log and in Host.quit.
		Play.Start("back");
		Assert.Equal("Quit", Play.Lines[^1]);
		Assert.True(Host.quit);
	}

	[Fact]
	public void EachDifficultyIsStoredAndBackKeepsIt()
	{
		// Each button stores its level under the PlayerPrefs key "difficult" and loads GamePlay.
		foreach (var (t_button, t_level) in new[] { ("BtnEasyMode", "easy"), ("BtnNormalMode", "medium"), ("BtnHardMode", "hard") })
		{
			Play.Match(t_button);
			Assert.Equal(t_level, PlayerPrefs.GetString("difficult"));
			Assert.Equal("LoadLevel GamePlay", Play.Lines[^1]);
		}
		Play.Start("down BtnPlay", "up BtnPlay", "wait 1");
		// The value is set by hand to check that Back from the select menu leaves it unchanged.
		PlayerPrefs.SetString("difficult", "hard");
		Play.Run("back", "wait 0.5");
		Assert.Equal("LoadLevel MainMenu", Play.Lines[^1]);
		Assert.Equal("hard", PlayerPrefs.GetString("difficult"));
	}

	[Fact]
	public void AClickFiresOnceItsAnimationsEndAndSlidingOffCancelsIt()
	{
		// The click fires between 0.1 s and 0.2 s after release, once the button's animations end.
		Play.Start("down BtnPlay", "up BtnPlay", "wait 0.1");
		Assert.Equal(0, Play.Count("LoadLevel SelectMenu"));
		Play.Run("wait 0.1");
		Assert.Equal(1, Play.Count("LoadLevel SelectMenu"));

		// Sliding the finger off the button before lifting cancels the click. A later plain click
		// still works.
		Play.Start("down BtnPlay", "touch 360 640", "wait 0.1", "touch 360 100", "wait 0.1", "lift", "up BtnPlay", "wait 0.5");
		Assert.Equal(0, Play.Count("LoadLevel SelectMenu"));
		Play.Run("down BtnPlay", "up BtnPlay", "wait 0.5");
		Assert.Equal(1, Play.Count("LoadLevel SelectMenu"));
	}

	[Fact]
	public void AudioManagerLoadsPlaysOnChannelsAndControlsVolumes()
	{
		Play.Start();
		StringWriter t_errors = new StringWriter();
		// Errors are captured to check the message logged for a clip that cannot be found.
		System.Console.SetError(t_errors);
		MxAudioManager t_manager = MxAudioManager.Instance;
		List<AudioSource> t_music = Play.Field<List<AudioSource>>(t_manager, "m_musicSource");
		List<AudioSource> t_sound = Play.Field<List<AudioSource>>(t_manager, "m_soundSource");
		MxAudioManager.Clear();
		Assert.Empty(Play.Field<List<string>>(t_manager, "m_audioList"));
		Assert.False(t_music[0].isPlaying);

		MxAudioManager.Load("nothing");
		Assert.Contains("nothing", t_errors.ToString());
		// The duplicate "hit" is stored once. A clip passed directly is added by its name.
		MxAudioManager.Load(new[] { "hit", "win", "hit" });
		MxAudioManager.Load(Resources.Load<AudioClip>("Sounds/bgm"));
		Assert.Equal(new[] { "hit", "win", "bgm" }, Play.Field<List<string>>(t_manager, "m_audioList"));

		int t_before = Play.Lines.Length;
		MxAudioManager.PlaySound("hit");
		// Repeating a looped sound on the same channel does not restart it. The three music calls
		// log only two plays.
		MxAudioManager.PlaySound("win", 2, false, true);
		MxAudioManager.PlaySound("win", 2, false, true);
		MxAudioManager.PlayMusic("bgm", 0, false);
		MxAudioManager.PlayMusic("bgm", 0, false);
		MxAudioManager.PlayMusic("bgm");
		Assert.Equal(new[] { "PlayOneShot hit", "Play win loop", "Play bgm loop", "Play bgm loop" }, Play.Lines.Skip(t_before));
		// Using sound channel 2 grows the channel list to three entries.
		Assert.Equal(3, t_sound.Count);
		Assert.True(t_sound[2].loop && t_sound[2].isPlaying);

		// This call stops the loop playing on channel 2.
		MxAudioManager.PlaySound("hit", 2, true);
		Assert.False(t_sound[2].isPlaying);
		MxAudioManager.PauseMusic();
		Assert.False(t_music[0].isPlaying);
		MxAudioManager.ResumeMusic();
		Assert.True(t_music[0].isPlaying);
		MxAudioManager.StopMusic(0);
		Assert.False(t_music[0].isPlaying);

		MxAudioManager.SetMusicVolume(0.5f);
		MxAudioManager.SetSoundVolume(0.25f);
		MxAudioManager.MuteMusic();
		MxAudioManager.MuteSound();
		// Channels created while muted also start at zero volume. Unmuting restores the volumes
		// set before.
		MxAudioManager.PlayMusic("bgm", 1);
		MxAudioManager.PlaySound("hit", 3);
		Assert.True(t_music[0].volume == 0 && t_sound[1].volume == 0 && t_music[1].volume == 0 && t_sound[3].volume == 0);
		MxAudioManager.UnMuteMusic();
		MxAudioManager.UnMuteSound();
		Assert.True(t_music[0].volume == 0.5f && t_sound[1].volume == 0.25f);
		// Volumes are put back to 1 because the manager outlives the test, so later tests start at
		// full volume.
		MxAudioManager.SetMusicVolume(1);
		MxAudioManager.SetSoundVolume(1);
	}

	[Fact]
	public void Vector2AngleRunsFrom0To360FromTheXAxis()
	{
		// The angle is measured counterclockwise from +x in degrees, so (0, -1) gives 270 rather
		// than -90.
		Assert.Equal(0, MxUtils.Vector2Angle(new Vector2(1, 0)), 3);
		Assert.Equal(90, MxUtils.Vector2Angle(new Vector2(0, 1)), 3);
		Assert.Equal(180, MxUtils.Vector2Angle(new Vector2(-1, 0)), 3);
		Assert.Equal(270, MxUtils.Vector2Angle(new Vector2(0, -1)), 3);
	}
}
