/*
 * Drives the player through menu commands on a fresh engine and checks what it prints, what it
 * saves in PlayerPrefs and which scene objects exist. It covers the volume and sound toggles,
 * music timing, car choice and wrapping, name entry, escape and Home navigation, and the More
 * Games link.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : PlayerTest
{
	[Fact]
	public void VolumeFlipsAndLastsNewGameOpensCarChoiceEscapeGoesBackThenQuits()
	{
		Run("click Volume");
		// GetFloat falls back to 1, so reading 0 proves the click stored the value.
		Assert.Equal(0f, PlayerPrefs.GetFloat("VOLUME", 1));
		Assert.Equal(0f, AudioListener.volume);
		// Restarts on the same data folder, so the checks after it show the volume setting
		// survived a restart.
		Engine.Reset();
		Player.Start(data);
		Assert.Equal("Volume Off", Find("Volume").GetComponent<Image>().sprite.name);
		Assert.Equal(0f, AudioListener.volume);
		Run("click Volume");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("Volume On", Find("Volume").GetComponent<Image>().sprite.name);

		// Run clears the captured output first, so each Contains sees only what these commands
		// printed.
		Assert.Contains("Scene Select_Car", Run("click New Game"));
		Assert.Contains("Scene StartScene", Run("key escape"));
		Assert.Null(Find("Car Pool"));
		// Escape on the start scene quits instead of changing scene.
		Assert.Contains("Quit", Run("key escape"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MusicStartsAfterASecondTapFlipsItAndWashScenesHalveIt()
	{
		AudioSource music = Find("Sound").GetComponent<AudioSource>();
		// Music starts between 0.9 and 1.1 seconds after start.
		Run("wait 0.9");
		Assert.False(music.isPlaying);
		Run("wait 0.2");
		Assert.True(music.isPlaying);
		Run("click Sound");
		Assert.False(music.isPlaying);
		// OnOffToggle holds 0 when sound is off and 1 when it is on.
		Assert.Equal((0, "Sound Off"), (PlayerPrefs.GetInt("OnOffToggle"), Sprite("Sound")));
		Run("click Sound");
		Assert.True(music.isPlaying);
		Assert.Equal((1, "Sound On"), (PlayerPrefs.GetInt("OnOffToggle"), Sprite("Sound")));

		Run("click New Game");
		Assert.Equal(1f, music.volume);
		Run("click CarSelect", "type Ann");
		// Entering the wash scene halves the music volume, from 1 to 0.5.
		Assert.Equal(0.5f, music.volume);
	}

	[Fact]
	public void CarsWrapBothWaysColoursMoveOnAndTheChosenCarIsWashed()
	{
		// Back from the first car wraps round to the Hood car, and Next from there wraps on to the
		// Alto.
		Run("click New Game", "click Back", "wait 1");
		Assert.NotNull(Find("Hood Car Back"));
		Run("click Next", "wait 1");
		Assert.NotNull(Find("Alto Car"));
		Run("click Next", "wait 1", "click Next", "wait 1");
		Assert.Equal("Big Car Blue", Sprite("Big Car"));

		Assert.Contains("Keyboard: Enter Your Name", Run("click CarSelect"));
		// An empty name is stored as User, and the Big Car's wash scene opens with the colour
		// chosen on the menu.
		Assert.Contains("Scene BigWash", Run("type "));
		Assert.Equal("User", PlayerPrefs.GetString("PlayerName"));
		Assert.Equal("Big Car Blue", Sprite("Main Car"));
		Assert.Null(Find("Car Pool"));

		Run("key escape");
		// After escape the car choice starts again at the Alto, so CarSelect opens its wash scene.
		Assert.Contains("Scene AltoWash", Run("click CarSelect"));
		Run("key escape");
		Assert.Contains("Scene StartScene", Run("click Home"));
	}

	[Fact]
	public void MoreGamesOpensItsAddress()
	{
		Assert.Contains("OpenURL market://search?q=car+wash", Run("click More Games"));
	}
}
