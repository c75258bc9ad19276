/*
 * Opens the Alto's wash scene and drives its tools with drag, press and wait commands. It checks
 * the MaskCamera mask through Player.Dirt, the car piece tags, where a tool returns, tool fading
 * and sounds, and the scene's timed effects.
 */
using UnityEngine;
using Xunit;

public class WashTests : PlayerTest
{
	/// <summary>
	/// Reads a sprite's alpha, which shows whether a tool is faded.
	/// </summary>
	static float Alpha(string name) { return Find(name).GetComponent<SpriteRenderer>().color.a; }

	[Fact]
	public void EachToolWipesItsPathAboveTheCarThenHandsOnUntilPaintComesOn()
	{
		Wash();
		// The mask is fetched once and the drags below keep updating the same texture.
		Texture2D mask = ((MaskCamera)Object.FindObjectOfType(typeof(MaskCamera))).Mask;
		Run("drag Sponge 184,100 328,100");
		// A drag at y 100 misses the car, so Dirt stays 1 and Piece 1 stays Untagged, yet foam
		// appears and the dust is gone.
		Assert.Equal(1f, Player.Dirt(mask));
		Assert.Equal("Untagged", Find("Piece 1").tag);
		Assert.NotNull(Find("Foam"));
		Assert.Null(Find("Dust"));

		Run("drag Sponge" + AcrossTheCar);
		Assert.Equal(0f, mask.GetPixel(40, 19).a);
		// A drag across the car clears only a band: pixel (40,19) becomes clear while (40,45)
		// stays opaque.
		Assert.Equal(1f, mask.GetPixel(40, 45).a);
		Assert.Equal("sponge", Find("Piece 3").tag);
		Assert.Equal(new Vector3(-6.5f, -4, 0), Find("Sponge").transform.localPosition);
		// After use the sponge goes back to (-6.5,-4,0) and fades to 0.33, while the Rag stays
		// near full alpha and gets a star.
		Assert.Equal((0.33f, 0.99f), (Alpha("Sponge"), Alpha("Rag")));
		Assert.NotNull(Find("Rag Star"));

		Run("drag Rag 184,100");
		// Dirt reads 1 again although the sponge cleared pixels, so the Rag stage starts on a full
		// mask.
		Assert.Equal(1f, Player.Dirt(mask));
		foreach (string tool in new[] { "Rag", "Dryer", "Paint Spray", "Polish Sponge" })
		{
			Assert.Null(Find("Paint"));
			Run("drag " + tool + AcrossTheCar);
		}
		// Paint stays off through the Polish Sponge and only comes on after the Polish Brush.
		Run("drag Polish Brush" + AcrossTheCar);
		Assert.Equal("polish-brush", Find("Piece 2").tag);
		Assert.NotNull(Find("Paint"));
	}

	[Fact]
	public void DryerAirAndToolSoundLastWhileItIsPressed()
	{
		Wash();
		Run("drag Sponge" + AcrossTheCar, "drag Rag" + AcrossTheCar);
		GameObject dryer = Find("Dryer");
		Input.mousePosition = new Vector3(184, 221, 0);
		Engine.Press(dryer);
		// Holding the Dryer at a point on the car for ten frames shows Air and plays its sound,
		// and one frame after release both stop.
		Player.Frames(10);
		Assert.NotNull(Find("Air"));
		Assert.True(dryer.GetComponent<AudioSource>().isPlaying);
		Engine.Release();
		Player.Frames(1);
		Assert.Null(Find("Air"));
		Assert.False(dryer.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void ToolsStaySilentWithSoundOff()
	{
		Run("click Sound");
		Wash();
		Input.mousePosition = new Vector3(184, 221, 0);
		Engine.Press(Find("Sponge"));
		// With sound switched off before the wash, ten frames of sponge pressing play nothing.
		Player.Frames(10);
		Assert.False(Find("Sponge").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void SceneEffectsRunOnTheirTimers()
	{
		Wash();
		Assert.NotNull(Find("Garage Lights"));
		Assert.Null(Find("Curtain"));
		// Garage Lights show at once. The spark is lit at x -2 by 0.8 seconds, dark by 1.3, and at
		// y 1 and lit again by 1.6.
		Run("wait 0.8");
		Assert.Equal(-2f, Find("Spark").transform.position.x);
		Assert.NotNull(Find("Spark Light"));
		Run("wait 0.5");
		Assert.Null(Find("Spark Light"));
		Run("wait 0.3");
		Assert.Equal(1f, Find("Spark").transform.position.y);
		Assert.NotNull(Find("Spark Light"));

		Run("wait 2");
		// By 3.6 seconds the dust and drops show and the hint appears, and by 5.1 the drops are
		// dry and the hint is gone.
		Assert.Equal(("Old Dust", "Drops"), (Sprite("Dust"), Sprite("Drops")));
		Assert.NotNull(Find("Hint"));
		Run("wait 1.5");
		Assert.Equal("Dry Drops", Sprite("Drops"));
		Assert.Null(Find("Hint"));
	}
}
