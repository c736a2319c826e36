/*
 * Drives whole sessions from text scripts of device readings, clicks, keys and waits, then checks
 * the printed screens, the object listings and the lines of the saved CSV. Most tests build their
 * script from Session.Pick(n), which chooses a menu card, and from the Task1 and Touch pieces. Run
 * can be called again on the same Session for a later pass. Hydra readings are in millimetres and
 * land at 0.001 m each at the default sensitivity, so a script position also gives the expected
 * scene position.
 */
using System.IO;
using System.Linq;
using Xunit;

// One session a job, run through the example's scenes
public class JobTests
{
	// Pick Task1 on the menu, one cube (seed 1 puts it at -0.25 0.05 -0.05), and extra configuration clicks
	static string Task1(string clicks = "") { return "seed 1\n" + Session.Pick(0) + clicks + "click 530 970\ntype 1\nkey Return\nwait 2\n"; }

	/// <summary>
	/// The right Hydra goes to -250 50 -50 mm, which at 0.001 m per mm is (-0.25, 0.05, -0.05), the
	/// place seed 1 gives the single cube, so the hand touches it before the listing.
	/// </summary>
	const string Touch = "hydra right -250 50 -50\nwait 3\nobjects\nwait 5\n";

	[Fact]
	public void MenuTurnsToTheCardAheadAndEscapeQuits()
	{
		// Pick(2) lands on the third card, whose configuration screen shows the socle choice;
		// Escape on the menu ends the session, so no menu hint is printed afterwards.
		Session s = new Session().Run(Session.Pick(2) + "screen\n");
		Assert.Contains("Choix du socle", s.Output);
		s = new Session().Run("key Escape\nscreen\n");
		Assert.DoesNotContain("Change with", s.Output);
	}

	[Fact]
	public void ConfigurationFallsBackOnNonNumbersKeepsPrefsAndPlays()
	{
		// The click at 935 falls in the field drawn at y 923, 25 high, and the click at 970 in the
		// one at y 958 (958 to 983). Typing abc leaves the first field empty rather than failing,
		// and the 2 typed in the second spawns two objects.
		Session s = new Session().Run(Session.Pick(0) + "click 530 935\ntype abc\nwait 1\nscreen\nclick 530 970\ntype 2\nkey Return\nwait 2\nobjects\n");
		Assert.Contains("TextField [524.16,923,90.64001,25] \"\"", s.Output);
		Assert.Equal(2, s.Output.Split('\n').Count(l => l.StartsWith("Object_")));
		// A second pick on the same session shows the 2 again, kept from the prefs saved by the
		// first run.
		s.Run(Session.Pick(0) + "screen\n");
		Assert.Contains("TextField [524.16,958,90.64001,25] \"2\"", s.Output);
	}

	[Fact]
	public void Task1RemovesByTouchAndSavesTheCsv()
	{
		// Once the touch removes the only cube, the long wait lets the run end and the menu come
		// back. The CSV starts with the level name, then holds the object count, the parameters
		// and the Time line.
		Session s = new Session().Run(Task1() + Session.Start + Touch + "wait 300\nscreen\n");
		Assert.DoesNotContain("Object_0", s.Output);
		Assert.Equal("Task1", s.Csv[0]);
		Assert.Contains(";Number Of Objects In Scene;0", s.Csv);
		Assert.Contains(";Auto Controlled Type;Auto", s.Csv);
		Assert.Contains(s.Csv, l => l.StartsWith(";Time;"));
		Assert.Contains(s.Csv, l => l.StartsWith(";0;"));
		Assert.Contains("Change with -> or <- and press Enter", s.Output);
	}

	[Fact]
	public void Task1RaycastingRemovesWhatTheRayMeets()
	{
		// The hand stays 0.35 m back along z from the seed-1 cube, at the same x and y, so only
		// the laser chosen by the 600 700 click can reach it.
		Session s = new Session().Run(Task1("click 600 700\n") + Session.Start + "hydra right -250 50 -400\nwait 3\nobjects\n");
		Assert.Contains("Laser(Clone)", s.Output);
		Assert.DoesNotContain("Object_0", s.Output);
		// seed 17 puts the second cube right behind the first: the ray goes on to it once the first is gone
		s = new Session().Run("seed 17\n" + Session.Pick(0) + "click 600 700\nclick 530 970\ntype 2\nkey Return\nwait 2\n" + Session.Start + "hydra right 150 50 -700\nwait 6\nobjects\n");
		Assert.DoesNotContain("Object_", s.Output);
	}

	[Fact]
	public void Task1ControlledRemovesOnlyOnValidate()
	{
		Session s = new Session().Run(Task1("click 600 815\n") + Session.Start + Touch + "hydra right -250 50 -50 BUMPER\nwait 3\nobjects\n");
		// Splitting on the listing marker gives parts[1] after the Touch listing, where the
		// touched cube must still stand, and parts[2] after the bumper press, where it must be
		// gone.
		string[] parts = s.Output.Split(new[] { "Scene tag=" }, System.StringSplitOptions.None);
		Assert.Contains("Object_0", parts[1]);
		Assert.DoesNotContain("Object_0", parts[2]);
	}

	[Fact]
	public void Task2PlacesEachObjectOnItsOutline()
	{
		string script = "seed 3\n" + Session.Pick(1) + "click 530 970\ntype 2\nkey Return\nwait 2\n" + Session.Start;
		// Each pair is where the hand takes an object and where it leaves it. The hand moves
		// there, closes the trigger, carries the object, opens, confirms with the bumper, then
		// rises to 0 300 0 before the next pair.
		foreach (string[] m in new[] { new[] { "-250 50 450", "50 50 -150 rot 0 -2 0" }, new[] { "350 50 350", "-250 50 -250 rot 0 -2 0" } })
			script += "hydra right " + m[0] + "\nwait 2\nhydra right " + m[0] + " TRIGGER\nwait 2\nhydra right " + m[1] + " TRIGGER\nwait 2\nhydra right " + m[1] + "\nwait 1\nhydra right " + m[1] + " BUMPER\nwait 2\nhydra right 0 300 0\nwait 1\n";
		Session s = new Session().Run(script + "wait 5\n");
		Assert.Equal("Task2", s.Csv[0]);
		// A delta of 0 means the object sits exactly on its outline along that axis.
		Assert.Contains(";Position Delta Z of Object_0;0", s.Csv);
		Assert.Contains(";Position Delta X of Object_1;0", s.Csv);
		// the hand turned to 358 degrees puts the object 2 degrees from its outline at 0
		Assert.Contains(";Orientation Delta Y of Object_0;2", s.Csv);
	}

	[Fact]
	public void Task3TimesAndLogsEachPegPutInTheBox()
	{
		// Pick(2) then Return keeps the default settings.
		string script = "seed 3\n" + Session.Pick(2) + "key Return\nwait 2\n" + Session.Start;
		// Each of the four pegs, at x -300 to 300 mm and height 385, is taken, carried to 250 30
		// 250, released and confirmed with the bumper.
		foreach (int x in new[] { -300, -100, 100, 300 })
			script += "hydra right " + x + " 385 -250\nwait 2\nhydra right " + x + " 385 -250 TRIGGER\nwait 3\nhydra right 250 30 250 TRIGGER\nwait 3\nhydra right 250 30 250\nwait 1\nhydra right 250 30 250 BUMPER\nwait 2\nhydra right 250 30 250\nwait 1\n";
		Session s = new Session().Run(script + "wait 3\n");
		Assert.Equal("Task3", s.Csv[0]);
		foreach (string colour in new[] { "Red", "Green", "Yellow", "Blue" })
			Assert.Contains(s.Csv, l => l.StartsWith(";" + colour + " made in ;"));
		Assert.Contains(";Position Delta X for bluePoint with RightHand;0", s.Csv);
	}

	/// <summary>
	/// From the first card, three left turns reach Task4, as two reach Task5 and one Task6 further
	/// down. Each turn gets 105 waits, then two Returns pass the menu and the configuration.
	/// </summary>
	const string Task4 = "key LeftArrow\nwait 105\nkey LeftArrow\nwait 105\nkey LeftArrow\nwait 105\nkey Return\nwait 1\nkey Return\nwait 2\n";

	[Fact]
	public void Task4EndsWhenTheKeyReachesItsLock()
	{
		// Z presses push the key: its place after 20 presses is listed, then 25 more bring it into
		// the lock.
		Session s = new Session().Run(Task4 + "key Z 20\nobjects\nkey Z 25\nwait 3\n");
		Assert.Contains("protoKey tag=Untagged pos=(0.006, 0.095, 0.110)", s.Output);
		Assert.Contains("You Won !", s.Output);
		Assert.Equal("Task4", s.Csv[0]);
		// the hand turns the key 45 degrees: refused in the lock until it is taken again straight
		s = new Session().Run(Task4 + Session.Start + "hydra right 6 95 50 rot 45 0 0\nwait 2\nhydra right 6 95 50 rot 45 0 0 TRIGGER\nwait 2\nhydra right 6 95 200 rot 45 0 0 TRIGGER\nwait 2\nhydra right 6 95 200 rot 45 0 0\nwait 3\nobjects\nhydra right 6 95 200 TRIGGER\nwait 2\nhydra right 6 95 200\nwait 3\n");
		// Only output printed before the key's listing is searched, so a win while the key was
		// still turned 45 degrees fails the test.
		Assert.DoesNotContain("You Won !", s.Output.Substring(0, s.Output.IndexOf("protoKey tag=")));
		Assert.Equal("Task4", s.Csv[0]);
	}

	[Fact]
	public void Task5EndsWhenTheObjectReachesTheEnd()
	{
		Session s = new Session().Run("key LeftArrow\nwait 105\nkey LeftArrow\nwait 105\nkey Return\nwait 1\nclick 500 380\ntype 50\nkey Return\nwait 2\n" + Session.Start
			+ "hydra right -200 50 0\nwait 2\nhydra right -200 50 0 TRIGGER\nwait 2\nhydra right 200 50 0 TRIGGER\nwait 2\nobjects\nhydra right 200 50 0\nwait 3\n");
		// The output before the End listing covers the time the object is still held, and the win
		// must not appear in it.
		string held = s.Output.Substring(0, s.Output.IndexOf("End tag="));
		Assert.Contains("Object tag=ElementSpawn pos=(0.200, 0.100, 0.090)", s.Output);
		Assert.Contains("End tag=Untagged pos=(0.200, 0.100, 0.090)", s.Output);
		Assert.DoesNotContain("You Won !", held);
		Assert.Equal("Task5", s.Csv[0]);
		// The hand at 200 50 0 mm gives 0.2 0.05 0 m, the closing values of one logged line.
		Assert.Contains(s.Csv, l => l.EndsWith(";0.2;0.05;0;"));
	}

	[Fact]
	public void Task6WalksThroughEachRedTarget()
	{
		// Seed 5, one left turn to Task6, 6 typed as the number of targets and 100 in the next
		// field; the hand then starts at 0 300 100 with the trigger held.
		string script = "seed 5\nkey LeftArrow\nwait 105\nkey Return\nwait 1\nclick 500 380\ntype 6\nclick 500 495\ntype 100\nclick 600 1045\nkey Return\nwait 2\n" + Session.Start + "hydra right 0 300 100\nwait 2\nhydra right 0 300 100 TRIGGER\nwait 2\n";
		// The six points lie on a circle of about 125 mm around 0 300: 63² + 108² = 15633 ≈ 125².
		// For example, -63 408 is 63 left of the centre and 108 above it.
		foreach (string p in new[] { "-63 408", "63 408", "125 300", "63 192", "-63 192", "-125 300" })
			script += "hydra right " + p + " 100 TRIGGER\nwait 3\n";
		Session s = new Session().Run(script + "hydra right 0 0 0\nwait 3\n");
		// Each target walked through prints one "sent !", so six such lines mean all six were
		// reached.
		Assert.Equal(6, s.Output.Split('\n').Count(l => l == "sent !"));
		Assert.Equal("Task6", s.Csv[0]);
		// with no prefs saved, the screen starts at 8 spheres
		s = new Session().Run("key LeftArrow\nwait 105\nkey Return\nwait 1\nkey Return\nwait 2\nobjects\n");
		Assert.Equal(8, s.Output.Split('\n').Count(l => l.StartsWith("Object(Clone)")));
	}

	[Fact]
	public void ProtoTask1MovesTheKeyWithTheKeys()
	{
		// protoTask1 is loaded directly, with no menu; ten Z presses and two D presses leave the
		// key at x 0.012, z 0.080.
		Session s = new Session().Run("load protoTask1\nkey Z 10\nkey D 2\nobjects\n");
		Assert.Contains("protoKey tag=Untagged pos=(0.012, 0.095, 0.080)", s.Output);
	}

	[Fact]
	public void LimitedTimeEndsTheTaskThenBackToTheMenu()
	{
		// The field at 500 1265 sets the limit to 1, which the CSV echoes as ;Time;1. The end
		// message shows when the time runs out, and the menu follows.
		Session s = new Session().Run(Task1("click 500 1265\ntype 1\n") + Session.Start + "wait 60\nscreen\nwait 260\nscreen\n");
		Assert.Contains("FIN DE LA TACHE", s.Output);
		Assert.Contains(";Time;1", s.Csv);
		Assert.Contains("Change with -> or <- and press Enter", s.Output);
		// the cube left by that run does not keep the next run from ending
		s = new Session().Run(Task1("click 500 1265\ntype 1\n") + Session.Start + "wait 320\nscreen\n" + Task1("click 500 1265\ntype 0\n") + Session.Start + Touch + "screen\n");
		// Only text after the last menu hint is searched, so the end message must come from the
		// second run, which ends by touch.
		Assert.Contains("FIN DE LA TACHE", s.Output.Substring(s.Output.LastIndexOf("Change with")));
	}

	[Fact]
	public void RazerHydraMovesAndTurnsTheHandsAtTheSensitivity()
	{
		// Typing 2 at 500 1395 doubles the sensitivity: 100 50 0 mm lands at (0.200, 0.100,
		// 0.000), 0.002 m per mm. With no start action, the screen still waits for both hands.
		Session s = new Session().Run(Task1("click 500 1395\ntype 2\n") + "hydra right 100 50 0\nhydra left -100 50 0\nwait 2\nobjects\nscreen\n");
		Assert.Contains("Right Hand tag=RightHand pos=(0.200, 0.100, 0.000)", s.Output);
		Assert.Contains("Do action with both hand to begin...", s.Output);
	}

	[Fact]
	public void LeapMotionHandsTakeAndStart()
	{
		// Each Leap hand pinches (last value 1) to start the task, then the right hand grabs
		// (first value 1) at the cube's place; dividing by 1000 turns -250 50 -50 mm into (-0.25,
		// 0.05, -0.05).
		Session s = new Session().Run("seed 1\n" + Session.Pick(0) + "click 400 230\nclick 530 770\ntype 1\nkey Return\nwait 2\nleap left -400 100 400 0 1\nleap right 400 100 400 0 1\nwait 1\nscreen\nleap right -250 50 -50 1 0\nwait 3\nobjects\nleap left none\nwait 5\n");
		Assert.DoesNotContain("Do action with", s.Output);
		Assert.Contains(";LeapMotion;True", s.Csv);
		Assert.Contains("Right Hand tag=RightHand pos=(-0.250, 0.050, -0.050)", s.Output);
		Assert.DoesNotContain("Object_0", s.Output);
	}

	[Fact]
	public void KinectHandsFollowTheBodyAndStart()
	{
		// the screen keeps the Kinect toggle off below Windows 8: the prefs have it on (0), the Hydra and Leap off (1)
		Session s = new Session();
		File.WriteAllText(Path.Combine(s.Dir, "PlayerPrefs.txt"), "optitrack\tint\t0\nrazerHydra\tint\t1\nleapMotion\tint\t1\n");
		// Kinect readings are already in metres. A lasso on both hands starts the task, then the
		// right hand closed at (-0.25, 0.05, -0.05) takes the cube.
		s.Run(Task1() + "kinect left -0.4 0.1 0.4 lasso\nkinect right 0.4 0.1 0.4 lasso\nwait 1\nscreen\nkinect right -0.25 0.05 -0.05 closed\nwait 3\nobjects\n");
		Assert.Contains("GOKinect", s.Output);
		Assert.Contains("Right Hand tag=RightHand pos=(-0.250, 0.050, -0.050)", s.Output);
		Assert.DoesNotContain("Object_0", s.Output);
		Assert.DoesNotContain("Do action with", s.Output);
	}

	[Fact]
	public void TrackIRMovesTheCameraWithTheHead()
	{
		// The click at 600 425 turns TrackIR on; the head pose moves the main camera, and the two
		// closing messages are checked as well.
		Session s = new Session().Run(Task1("click 600 425\n") + "trackir 100 50 0 10 20 0\nwait 2\nobjects\n");
		Assert.Contains("Main Camera tag=MainCamera pos=(-0.010, 0.605, -0.800)", s.Output);
		Assert.Contains("Closing Process", s.Output);
		Assert.Contains("Closed !", s.Output);
	}

	[Fact]
	public void BackgroundsShadowsAndAvatarFollowTheConfiguration()
	{
		// The configuration clicks are checked through their effects: a grid floor, no shadow
		// object, a cloned hand instead of the tracked Left Hand, and a finished Task1 after the
		// bumper. The 600 80 click gives a table instead.
		Session s = new Session().Run(Task1("click 500 80\nclick 380 345\nclick 600 505\nclick 500 540\ntype 5\nclick 400 620\n") + "objects\nhydra right -250 50 -50 BUMPER\nwait 10\n");
		Assert.Contains("GridFloor", s.Output);
		Assert.DoesNotContain("ShadowObject", s.Output);
		Assert.Contains("Hand(Clone)", s.Output);
		Assert.DoesNotContain("Left Hand", s.Output);
		Assert.Equal("Task1", s.Csv[0]);
		Assert.Contains("Table(Clone)", new Session().Run(Task1("click 600 80\n") + "objects\n").Output);
	}

	[Fact]
	public void InspectorEditsThePresetsThatBuildTheSceneHoldingThem()
	{
		Session s = new Session().Run("inspect\ninspect Type de fond Grid\ninspect\ninspect Type d'avatar NaturalistHand\ninspect Razer Hydra True\nload Task1 presets\nwait 1\nobjects\n");
		// Each inspect prints one pass starting at Background. passes[2], the plain pass after
		// Grid is chosen, is the first to show the interval; the presets then build a scene with
		// the grid, the hand avatar and the Hydra input.
		string[] passes = s.Output.Split(new[] { "Background\n" }, System.StringSplitOptions.RemoveEmptyEntries);
		Assert.DoesNotContain("Intervale", passes[0]);
		Assert.Contains("Type de fond: Grid", passes[1]);
		Assert.Contains("Intervale: 1", passes[2]);
		Assert.Contains("GridFloor", s.Output);
		Assert.Contains("Hand(Clone)", s.Output);
		Assert.Contains("SixenseInput tag", s.Output);
	}

	[Fact]
	public void EscapeQuitsAfterTheFrameAndItsTracesReachNoHandNotInUse()
	{
		Session s = new Session().Run(Task1() + Session.Start + "wait 4\nkey Escape\n");
		// Escape during Task1 must not lead to a write through a closed writer.
		Assert.DoesNotContain("closed TextWriter", s.Output);
		// The second pass turns the right hand off with 550 625 and starts with the left bumper
		// alone. The line after the trace header must then be empty.
		s.Run("seed 1\n" + Session.Pick(0) + "click 550 625\nkey Return\nwait 2\nhydra left -400 100 400 BUMPER\nwait 1\nhydra left -250 50 -50\nwait 10\n");
		Assert.Contains(";Right Hand;False", s.Csv);
		Assert.Equal("", s.Csv[System.Array.LastIndexOf(s.Csv, ";Time(s);X;Y;Z;") + 1]);
	}
}
