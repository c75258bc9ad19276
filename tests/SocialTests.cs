/*
 * Takes each test through all six tools, then checks the features that unlock afterwards: Paint
 * recolouring, the photo, sharing and the star rating panel. Each check reads the printed output,
 * sprites, PlayerPrefs or files written to the test's own data folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SocialTests : PlayerTest
{
	[Fact]
	public void PaintComesOnWithTheSocialsAndEachClickShowsTheNextColour()
	{
		Washed();
		Assert.Null(Find("Polish CarMask"));
		Assert.NotNull(Find("Background Star"));
		Assert.NotNull(Find("Socials"));
		// After the last tool the polish mask is gone and the Polish Brush collider is off, so it
		// cannot be dragged again.
		Assert.False(Find("Polish Brush").GetComponent<BoxCollider2D>().enabled);
		Run("click Paint");
		Assert.Equal("Alto Car Blue", Sprite("Main Car"));
		Assert.True(Find("Paint").GetComponent<AudioSource>().isPlaying);
		// Four clicks step the colour from Blue to Red.
		Run("click Paint", "click Paint", "click Paint");
		Assert.Equal("Alto Car Red", Sprite("Main Car"));
	}

	[Fact]
	public void PhotoHidesTheToolsWritesAPngTiltsZoomsFlashesThenBringsAllBack()
	{
		Washed();
		// Cross closes the rating panel and leaves Share and Camera on screen.
		Run("click Cross");
		Assert.Null(Find("Rating Panel"));
		Assert.NotNull(Find("Share"));
		// The printed path lies inside the data folder, and the staff stay hidden while the shot
		// is taken.
		Assert.Contains("Wrote " + data, Run("click Camera"));
		Assert.Null(Find("Cleaning Staff"));
		// Reads the first four bytes of the first .png in the data folder as a big-endian number
		// and compares them with the constant.
		Assert.Equal(0x89504E47, System.Buffers.Binary.BinaryPrimitives.ReadUInt32BigEndian(File.ReadAllBytes(Directory.GetFiles(data, "*.png")[0])));
		Run("wait 0.5");
		Transform view = Camera.main.transform;
		// Half a second in, the view is tilted to a z angle of -18.1 and zoomed out to size 7.5
		// while the flash shows.
		Assert.Equal((-18.1f, 7.5f), (view.eulerAngles.z, Camera.main.orthographicSize));
		Assert.NotNull(Find("Flash Light"));
		Run("wait 1");
		Assert.Equal((0f, 5f), (view.eulerAngles.z, Camera.main.orthographicSize));
		Assert.Null(Find("Flash Light"));
		Assert.NotNull(Find("Cleaning Staff"));
		// One second later the tilt is 0, the size is back to 5, the staff return and PhotoFrame
		// is set to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("PhotoFrame"));
	}

	[Fact]
	public void ShareWritesTheScreenshotAndStartsTheShareIntent()
	{
		Washed();
		string output = Run("click Cross", "click Share");
		string png = Directory.GetFiles(data, "*.png")[0];
		Assert.Contains("startActivity android.content.Intent.ACTION_SEND image/png file://" + png, output);
	}

	[Fact]
	public void FourStarsShowRateAndLeadToTheStore()
	{
		Washed();
		Run("click Star4");
		// Select maps each name to its sprite name in order: stars 1 to 4 are on, star 5 is off
		// and the rate button reads Rate Us.
		Assert.Equal(new[] { "Star On", "Star On", "Star On", "Star On", "Star Off", "Rate Us" }, new[] { "Star1", "Star2", "Star3", "Star4", "Star5", "rate" }.Select(Sprite));
		Assert.Contains("OpenURL Enter App URL", Run("click rate"));
		// Clicking rate closes the panel and leaves Camera in place.
		Assert.Null(Find("Rating Panel"));
		Assert.NotNull(Find("Camera"));
		Assert.Contains("OpenURL market://details?id=", Run("click Rate Us"));
	}

	[Fact]
	public void FewerStarsShowContactAndLeadToMail()
	{
		Washed();
		Run("click Star2");
		// With fewer than four stars the same button shows Contact Us and opens mail instead of
		// the store.
		Assert.Equal(("Star On", "Star Off", "Contact Us"), (Sprite("Star2"), Sprite("Star3"), Sprite("rate")));
		Assert.Contains("OpenURL mailto:Enter Email ID?subject=Enter Subject&body=body", Run("click rate"));
	}
}
