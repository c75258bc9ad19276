// The host's part, standing in for Unity's player on the phone: it builds each scene in code from the
// plainest objects its scripts need (there are no scene files and no art), runs the frames, and takes
// the player's taps as typed commands, one a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main reads one command a line after Start has loaded the first scene, and every command moves
/// the game on only through Frames.
/// </summary>
public static class Player
{
	/// <summary>
	/// A drag names the object and then one or more X,Y points in screen pixels, and wait takes
	/// seconds.
	/// </summary>
	const string Help = "commands: click NAME, drag NAME X,Y X,Y ..., key escape, type TEXT, wait SECONDS, show";
	// The start menu's UI buttons, with what their onClick calls.
	static Dictionary<string, Action> buttons = new Dictionary<string, Action>();
	/// <summary>
	/// The cache keeps one blank per name for the whole run, so asking twice for "Sound On" gives
	/// the same Sprite and scripts that compare sprites see them as equal. A name stays bound to
	/// the type first asked for.
	/// </summary>
	static Dictionary<string, UnityEngine.Object> art = new Dictionary<string, UnityEngine.Object>();

	public static void Main(string[] args)
	{
		// With no argument the data folder is CarWash under the local application data folder, and
		// PlayerPrefs.txt and saved files outlast a restart.
		Start(args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CarWash"));
		Console.WriteLine(Help);
		// The loop ends at the end of input or once Application.Quit has set Engine.quit.
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
	}

	public static void Start(string dataPath)
	{
		// The folder must exist before PlayerPrefs writes its file there and before Command lists
		// it.
		Directory.CreateDirectory(dataPath);
		Application.persistentDataPath = dataPath;
		// A scene must be registered before LoadLevel, which refuses unknown names; the four wash
		// scenes differ only in the car passed.
		Engine.scenes["StartScene"] = StartScene;
		Engine.scenes["Select_Car"] = SelectCar;
		Engine.scenes["AltoWash"] = () => Wash("Alto");
		Engine.scenes["MarutiWash"] = () => Wash("Maruti");
		Engine.scenes["BigWash"] = () => Wash("Big");
		Engine.scenes["HoodWash"] = () => Wash("Hood");
		// LoadLevel only marks the scene, which is built at the end of the first frame; the second
		// frame runs its scripts' Start and first Update.
		Application.LoadLevel("StartScene");
		Frames(2);
	}

	public static void Command(string line)
	{
		// Only files missing from this list are reported at the end, so a file that is rewritten,
		// such as PlayerPrefs.txt after its first write, is not reported again.
		string[] files = Directory.GetFiles(Application.persistentDataPath);
		// The input "drag Polish Sponge 100,50 200,50" gives "drag" and "Polish Sponge 100,50
		// 200,50".
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "click":
				if (Pressed(rest) == null) break;
				// Pressed has already run the OnMouseDown frame, and after the release the next
				// frame sends OnMouseUp.
				Engine.Release();
				Frames(1);
				break;
			case "drag":
				// The points are the words that contain a comma, and the name is what comes before
				// them. In the 27 characters of "Polish Sponge 100,50 200,50" the joined points
				// take 13, which leaves "Polish Sponge " to trim, so the points must follow the
				// name.
				string[] points = rest.Split(' ').Where(w => w.Contains(',')).ToArray();
				// The first point is passed so the mouse is already there on the press frame.
				Pressed(rest.Substring(0, rest.Length - string.Join(" ", points).Length).Trim(), points.FirstOrDefault());
				foreach (string p in points)
				{
					// Each point gets three OnMouseDrag frames, and with no points the drag is a
					// press and release on the spot.
					Move(p);
					Frames(3);
				}
				Engine.Release();
				Frames(1);
				break;
			case "key":
				// Parsing ignores case, so "escape" matches KeyCode.Escape. Each frame clears the
				// key, so it is held for one frame only.
				if (Enum.TryParse(rest, true, out KeyCode key)) Input.key = key;
				Frames(2);
				break;
			case "type":
				// Only a keyboard that a script has opened can be typed into, and setting done
				// lets the script that polls it finish.
				if (TouchScreenKeyboard.open != null)
				{
					TouchScreenKeyboard.open.text = rest;
					TouchScreenKeyboard.open.done = true;
				}
				Frames(2);
				break;
			case "wait":
				// At 30 frames a second, "wait 2" runs 60 frames, and "wait 0.05" gives 1.5, which
				// Math.Round takes to the even 2.
				Frames((int)Math.Round(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture) / Engine.step));
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine(Help);
				break;
		}
		foreach (string f in Directory.GetFiles(Application.persistentDataPath).Except(files)) Console.WriteLine("Wrote " + f);
	}

	// Presses the active object of that name for a frame (a UI button is clicked instead).
	static GameObject Pressed(string name, string at = null)
	{
		// Only active objects are found, so a hidden tool or button can't be pressed.
		GameObject g = GameObject.Find(name);
		// A UI button listed in buttons is clicked by calling its handler directly, with no
		// collider and no mouse involved.
		if (g == null)
			Console.WriteLine("No active object " + name);
		else if (buttons.TryGetValue(name, out Action onClick))
			onClick();
		else
		{
			// Engine.Press ignores the press unless the object has an enabled collider.
			if (at != null) Move(at);
			Engine.Press(g);
		}
		// This frame runs even when the name wasn't found, and the object is returned even if the
		// press was ignored.
		Frames(1);
		return g;
	}

	static void Move(string point)
	{
		string[] xy = point.Split(',');
		Input.mousePosition = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0);
	}

	public static void Frames(int count)
	{
		// This stops early once a script quits.
		for (int i = 0; i < count && !Engine.quit; i++) Engine.Frame();
	}

	static void Show()
	{
		Console.WriteLine("Scene " + Application.loadedLevelName);
		foreach (GameObject g in Engine.Active())
		{
			SpriteRenderer r = g.GetComponent<SpriteRenderer>();
			// A SpriteRenderer's sprite comes first, then a UI Image's, and the bool test below is
			// false for null or destroyed sprites.
			Sprite sprite = r != null ? r.sprite : g.GetComponent<Image>()?.sprite;
			Console.WriteLine("  " + g.name + (sprite ? " [" + sprite.name + "]" : "") + (g.tag != "Untagged" ? " #" + g.tag : "") + (r != null && r.color.a != 1 ? " alpha " + r.color.a : ""));
		}
		Console.WriteLine("Sounds at listener volume " + AudioListener.volume + ": " + string.Join(", ", Engine.Active().Select(g => g.GetComponent<AudioSource>()).Where(a => a != null && a.isPlaying).Select(a => a.gameObject.name + " (" + a.clip?.name + ") volume " + a.volume)));
		MaskCamera mask = (MaskCamera)UnityEngine.Object.FindObjectOfType(typeof(MaskCamera));
		// MaskCamera exists only in the wash scenes.
		if (mask) Console.WriteLine("Dirt: " + (100 * Dirt(mask.Mask)).ToString("0") + "%");
		Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.Stored.Select(p => p.Key + "=" + p.Value)));
	}

	// How much of the mask still shows dirt, 0 to 1.
	public static float Dirt(Texture2D mask)
	{
		int dirty = 0;
		for (int x = 0; x < mask.width; x++)
			for (int y = 0; y < mask.height; y++)
				if (mask.GetPixel(x, y).a > 0) dirty++;
		// On the 80 by 48 wash mask of 3840 pixels, one wipe of radius 6 away from the edges
		// clears 113 pixels and leaves 3727/3840, which prints as 97%.
		return (float)dirty / (mask.width * mask.height);
	}

	// Named blanks: there is no art.
	static T Art<T>(string name) where T : UnityEngine.Object, new()
	{
		if (!art.ContainsKey(name)) art[name] = new T { name = name };
		return (T)art[name];
	}

	static Sprite S(string name) { return Art<Sprite>(name); }

	/// <summary>
	/// The order is always Red, Blue, White, Black, so Colours("Alto")[1] is "Alto Car Blue".
	/// </summary>
	static Sprite[] Colours(string car) { return new[] { "Red", "Blue", "White", "Black" }.Select(c => S(car + " Car " + c)).ToArray(); }

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string sprite = null)
	{
		GameObject g = new GameObject(name);
		// The parent is set before localPosition, so x and y are relative to it.
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		if (sprite != null) g.AddComponent<SpriteRenderer>().sprite = S(sprite);
		return g;
	}

	static GameObject Inactive(GameObject g)
	{
		// Loading wakes only active objects, so a hidden object's Awake waits until something
		// switches it on.
		g.SetActive(false);
		return g;
	}

	// A script on an object that can be tapped.
	static T Tap<T>(GameObject g) where T : Component, new()
	{
		// Without this box, Engine.Press would ignore taps on the object.
		g.AddComponent<BoxCollider2D>();
		return g.AddComponent<T>();
	}

	static GameObject MainCamera()
	{
		GameObject g = Make("Main Camera");
		// The MainCamera tag is what Camera.main looks for.
		g.transform.localPosition = new Vector3(0, 0, -10);
		g.tag = "MainCamera";
		g.AddComponent<Camera>();
		return g;
	}

	static void StartScene()
	{
		MainCamera();
		GameObject sound = Make("Sound", null, 7, 4, "Sound On");
		sound.AddComponent<AudioSource>();
		SoundManager manager = Tap<SoundManager>(sound);
		manager.On = S("Sound On");
		manager.Off = S("Sound Off");
		manager.MenuSound = Art<AudioClip>("Menu Music");
		manager.PhotoSnap = Art<AudioClip>("Photo Snap");
		NewStartGame menu = Make("New Game", null, 0, 0).AddComponent<NewStartGame>();
		menu.gameObject.AddComponent<Image>().sprite = S("New Game");
		menu.imgSoundOn = S("Volume On");
		menu.imgSoundOff = S("Volume Off");
		menu.btnVolumeObj = Make("Volume", null, 0, -2).AddComponent<Image>();
		// These entries are set again each time the start scene is built, so a click reaches the
		// menu now shown.
		buttons["New Game"] = menu.btnNewGame;
		buttons["Volume"] = menu.btnVolume;
		OpenURLOnClick more = Tap<OpenURLOnClick>(Make("More Games", null, 0, -4, "More Games"));
		more.URL = "market://search?q=";
		more.Extra1 = "car+wash";
	}

	static void SelectCar()
	{
		MainCamera().AddComponent<BackOnPress>().LeveltoLoadOnBack = "StartScene";
		GameObject pool = Make("Car Pool");
		CarPool cars = pool.AddComponent<CarPool>();
		string[] names = { "Alto", "Maruti", "Big", "Hood" };
		// Only the first car's front view starts shown, and every back view starts hidden.
		cars.Cars = names.Select((n, i) => View(pool, n + " Car", i == 0)).ToArray();
		cars.CarsBack = names.Select(n => View(pool, n + " Car Back", false)).ToArray();
		cars.Car0Color = Colours("Alto");
		cars.Car1Color = Colours("Maruti");
		cars.Car2Color = Colours("Big");
		cars.Car3Color = Colours("Hood");
		// Back and Next get the pool object, not its CarPool.
		Tap<SelectionButton>(Make("Back", null, -6, 0, "Back")).carPool = pool;
		Tap<SelectionButton>(Make("Next", null, 6, 0, "Next")).carPool = pool;
		Tap<LoadLevels>(Make("CarSelect", null, 0, -4, "Select")).carPool = pool;
		Tap<LoadLevels>(Make("Home", null, -7, 4, "Home")).LevelToLoad = "StartScene";
	}

	// A car's front or back view, under its own parent with an Animator.
	static GameObject View(GameObject pool, string name, bool shown)
	{
		GameObject parent = Make(name + " View", pool);
		parent.AddComponent<Animator>();
		parent.SetActive(shown);
		// The sprite sits on the child while the parent holds the Animator, and "Big Car Back"
		// takes "Big Car Red", so every view starts red.
		return Make(name, parent, 0, 0, name.Split(' ')[0] + " Car Red");
	}

	// AltoWash, MarutiWash, BigWash and HoodWash: the car at the middle, the tools resting in a row below it.
	static void Wash(string car)
	{
		MainCamera().AddComponent<BackOnPress>().LeveltoLoadOnBack = "Select_Car";
		GameObject mainCar = Make("Main Car", null, 0, -1);
		mainCar.AddComponent<SpriteRenderer>();
		mainCar.tag = "Mask";
		mainCar.AddComponent<ChangeMainCarSprite>();
		Make("Polish CarMask", null, 0, -1).AddComponent<SpriteRenderer>().gameObject.AddComponent<ChangeMainCarSprite>();
		// There are seven layers for six tools: only Dust starts shown, and tool i hides layers[i]
		// and shows layers[i+1], so the sponge swaps Dust for Foam and the polish brush swaps
		// Polish for Shine.
		GameObject[] layers = new[] { "Dust", "Foam", "Water", "Dry", "Spray", "Polish", "Shine" }.Select((n, i) => i == 0 ? Make(n, null, 0, -1, n) : Inactive(Make(n, null, 0, -1, n))).ToArray();
		layers[0].AddComponent<ChangeDustSprite>().sprt = S("Old Dust");

		GameObject maskCamera = Make("Mask Camera");
		maskCamera.transform.localPosition = new Vector3(0, 0, -10);
		maskCamera.AddComponent<Camera>();
		MaskCamera mask = maskCamera.AddComponent<MaskCamera>();
		// The 80 by 48 mask has the 800 by 480 screen's shape.
		mask.Mask = new Texture2D(80, 48);
		mask.Radius = 6;
		GameObject body = Make("Car Body", null, 0, -1);
		int pieces = 3;
		// The pieces sit at x -3, 0 and 3, each 2 wide, so together they cover x -4 to 4.
		for (int i = 0; i < pieces; i++) Make("Piece " + (i + 1), body, 3 * i - 3).AddComponent<BoxCollider2D>().size = new Vector2(2, 2);

		GameObject staff = Make("Cleaning Staff");
		string[] tags = { "sponge", "rag", "dryer", "paint-spray", "polish-sponge", "polish-brush" };
		GameObject[] tools = new GameObject[tags.Length];
		for (int i = 0; i < tags.Length; i++)
		{
			// "polish-sponge" becomes "Polish Sponge", the name used for the object, its sprite,
			// its sound and the commands.
			string name = System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(tags[i].Replace('-', ' '));
			// This puts six tools from x -6.5 to 6.5, 2.6 apart.
			float x = 2.6f * i - 6.5f;
			GameObject tool = tools[i] = Make(name, staff, x, -4, name);
			tool.tag = tags[i];
			tool.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.33f);
			tool.AddComponent<AudioSource>().clip = Art<AudioClip>(name + " Sound");
			CleaningStaff cleaning = Tap<CleaningStaff>(tool);
			// Only the sponge starts usable, and the engine runs a later tool's Start only once
			// TouchOnCollider enables it.
			cleaning.enabled = tool.GetComponent<BoxCollider2D>().enabled = i == 0;
			cleaning.ObjectTransform = tool.transform;
			cleaning.Count = pieces;
			cleaning.CarLowestPos = -2.5f;
			cleaning.Star = Inactive(Make(name + " Star", null, x, -3, "Star"));
			cleaning.MaskCamera1 = maskCamera;
			cleaning.MakeOn = new[] { layers[i + 1] };
			cleaning.MakeOff = new[] { layers[i] };
		}
		Inactive(Make("Air", tools[2], 0, 1, "Air"));
		GameObject paint = Inactive(Make("Paint", null, 7, -1, "Paint"));
		Paint painter = Tap<Paint>(paint);
		paint.AddComponent<AudioSource>().clip = Art<AudioClip>("Spray Sound");
		// This line is the only place the car name changes the wash scene.
		painter.Alto = Colours(car);
		painter.MainCar = mainCar;
		painter.BackGroundStar = Inactive(Make("Background Star", null, 0, 3, "Big Star"));
		painter.PolishBrush = tools[5];
		painter.Socials = Socials(staff);
		TouchOnCollider steps = Make("Steps").AddComponent<TouchOnCollider>();
		// The next step goes to the tool after the current one in this array, so the array's order
		// is the wash order.
		steps.Tools = tools;
		steps.MakeOn = new[] { paint };

		CarController lights = Make("Car Controller").AddComponent<CarController>();
		lights.MakeOn = new[] { Inactive(Make("Garage Lights", null, 0, 4, "Lights")) };
		lights.MakeOff = new[] { Make("Curtain", null, 0, 0, "Curtain") };
		ChangeSpriteAfterFixedTime drops = Make("Drops", null, 0, 1, "Drops").AddComponent<ChangeSpriteAfterFixedTime>();
		drops.sprt = S("Dry Drops");
		drops.waittime = 5;
		Make("Hint", null, 0, 2, "Hint").AddComponent<DeleteAfterFixedTime>().WaitingTime = 4;
		Spark spark = Make("Spark", Make("Sparks")).AddComponent<Spark>();
		spark.SparkChild = Make("Spark Light", spark.gameObject, 0, 0, "Spark");
		spark.SparkPosition = new[] { new Vector2(-2, 0), new Vector2(0, 1), new Vector2(2, 0) };
	}

	// The photo, share and rating buttons. The rating panel is open at first, with the other two hidden.
	static GameObject Socials(GameObject staff)
	{
		// The whole group starts hidden and is handed to Paint.
		GameObject socials = Inactive(Make("Socials"));
		GameObject photo = Inactive(Make("Camera", socials, -7, 3, "Camera"));
		GameObject share = Inactive(Make("Share", socials, -7, 1.5f, "Share"));
		GameObject rating = Make("Rate Us", socials, -7, 0, "Rate Us");

		Save save = Tap<Save>(photo);
		photo.AddComponent<AudioSource>().clip = Art<AudioClip>("Photo Snap");
		save.Strip = Make("Strip", null, 0, -4.6f, "Strip");
		save.CleaningStaff = staff;
		// Camera.main finds this scene's camera only because Wash made it before calling Socials.
		save.MainCamera = Camera.main.transform;
		save.FlashLight = Inactive(Make("Flash Light", null, 0, 0, "Flash"));
		// Each of the three buttons lists the other two as the objects to disable.
		save.ObjectsToDisable = new[] { share, rating };
		save.sprt = S("Camera");
		save.GarageText = Make("Garage Text", null, 0, 4.5f, "Garage Text");
		Share sharing = Tap<Share>(share);
		sharing.ObjectsToDisable = new[] { photo, rating };
		sharing.sprt = S("Share");

		Review review = Tap<Review>(rating);
		rating.AddComponent<Animator>().enabled = false;
		GameObject panel = Make("Rating Panel", rating, 7, 2, "Rating Panel");
		string[] names = { "Star1", "Star2", "Star3", "Star4", "Star5", "rate", "Cross" };
		// This makes seven buttons from x -3 to 3 on the panel. ReviewButton sends its own name up
		// through the panel to Review on Rate Us, so these names are what Review acts on.
		GameObject[] taps = names.Select((n, i) => Tap<ReviewButton>(Make(n, panel, i - 3, 0, "Star Off")).gameObject).ToArray();
		// The first five are the stars and the sixth is rate, while Cross is reached only by its
		// name.
		review.Stars = taps.Take(5).ToArray();
		review.Rate = taps[5];
		review.StarOpen = S("Star On");
		review.StarClose = S("Star Off");
		review.Contact = S("Contact Us");
		review.RateB = S("Rate Us");
		review.ObjectsToDisable = new[] { photo, share };
		return socials;
	}
}
