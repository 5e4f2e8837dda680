using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time, each on a freshly loaded scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	readonly StringWriter log = new StringWriter();
	Scene scene;

	public GameTests() {
		Console.SetOut(log);
	}

	/// <summary>
	/// Matches whole lines only, so "Wall" does not match the "NoWall" line. A control drawn below
	/// full opacity carries a suffix and does not match its bare name.
	/// </summary>
	bool Shown(string line) => scene.Show().Split(Environment.NewLine).Contains(line);

	/// <summary>
	/// Splitting on the text gives one more piece than it has matches; "a shown b shown" split on "
	/// shown" gives three pieces, so the count is 2.
	/// </summary>
	int Count(string text) => log.ToString().Split(text).Length - 1;

	int Live() => scene.Cells().Cast<bool>().Count(live => live);

	void Counters(int life, int birth, int death) {
		Assert.True(Shown("LabelLife \"LIFE: " + life + "\"") && Shown("LabelBirth \"BIRTH: " + birth + "\"") && Shown("LabelDeath \"DEATH: " + death + "\""), scene.Show());
	}

	[Fact]
	public void StartUpSweepsTheBorderOnceOnAnEmptyGrid() {
		scene = new Scene();
		Assert.Equal(40, scene.Cells().GetLength(0));
		// The stub camera's half width is orthographicSize·1080/1920. With about 35.56 that is 20,
		// so the view is exactly 40 columns wide.
		Assert.Equal(40f / 1080 * 1920 / 2, scene.Camera.orthographicSize, 3);
		var visited = new System.Collections.Generic.HashSet<(float, float)>();
		// Frames(1) runs in the loop's step, so the markers are read once before each of the 200
		// frames.
		for (int frame = 0; frame < 200; frame++, scene.Frames(1))
			foreach (var marker in GameObject.FindGameObjectsWithTag("Run"))
				visited.Add((marker.transform.position.x, marker.transform.position.y));
		// A 40×40 border holds 4·40−4 = 156 = 4·39 distinct cells, so the sweep must pass through
		// every border cell.
		Assert.Equal(4 * 39, visited.Count);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Run"));
		Assert.Equal(0, Live());
		Counters(0, 0, 0);
		Assert.True(Shown("LabelDisplay \"40\"") && Shown("Start") && Shown("NoWall") && !Shown("Wall"));
		Assert.Contains("AudioSource: playing BGM_Start (loop)", log.ToString());
	}

	[Fact]
	public void TapsToggleCellsOnlyWhileStopped() {
		scene = new Scene();
		scene.Tap((5, 5));
		Assert.True(scene.Cells()[5, 5]);
		scene.Tap((5, 5));
		Assert.Equal(0, Live());
		// A drag that comes back to (1,1) as Moved must not toggle it a second time, or it would
		// be dead at the check below.
		scene.Tap((1, 1), (1, 1), (1, 2), (1, 3));
		// A cell outside the 40×40 grid must change nothing; Live stays 3.
		scene.Tap((50, 50));
		Assert.True(scene.Cells()[1, 1] && scene.Cells()[1, 2] && scene.Cells()[1, 3] && Live() == 3);
		scene.Press("Start");
		scene.Frames(1);
		var playing = scene.Cells();
		scene.Tap((0, 0));
		// xUnit compares the two arrays cell by cell, so any change made by a tap during play
		// fails the test.
		Assert.Equal(playing, scene.Cells());
	}

	[Fact]
	public void StartRunsGenerationsAndStopClears() {
		scene = new Scene();
		// A horizontal blinker at row 5, columns 4–6, becomes vertical at column 5, rows 4–6,
		// after one generation. Each step has 2 births and 2 deaths, so the counters read 1,2,2
		// and then 2,4,4.
		scene.Tap((5, 4), (5, 5), (5, 6));
		scene.Press("Start");
		Assert.True(Shown("Stop") && !Shown("Start"));
		scene.Frames(1);
		Assert.True(scene.Cells()[4, 5] && scene.Cells()[6, 5] && Live() == 3);
		Counters(1, 2, 2);
		scene.Frames(1);
		Assert.True(scene.Cells()[5, 4] && scene.Cells()[5, 6] && Live() == 3);
		Counters(2, 4, 4);
		scene.Press("Stop");
		Assert.Equal(0, Live());
		Counters(0, 0, 0);
		Assert.True(Shown("Start") && !Shown("Stop"));
		scene.Press("Start");
		Assert.NotEqual(0, Live());
	}

	[Fact]
	public void WallStopsTheEdgesWrapping() {
		scene = new Scene();
		scene.Press("NoWall");
		Assert.True(Shown("Wall") && !Shown("NoWall"));
		foreach (bool wall in new[] { true, false }) {
			// A vertical blinker on column 0 turns horizontal across columns 39, 0 and 1. Column
			// 39 is reached only when the edges wrap, and column 1 lives either way.
			scene.Tap((4, 0), (5, 0), (6, 0));
			scene.Press("Start");
			scene.Press(wall ? "Wall" : "NoWall");
			scene.Frames(1);
			Assert.Equal(!wall, scene.Cells()[5, 39]);
			Assert.True(scene.Cells()[5, 1]);
			Assert.True(Shown(wall ? "Wall" : "NoWall"));
			scene.Press("Stop");
			scene.Press("Wall");
		}
	}

	[Fact]
	public void CornersNeighbourAcrossBothEdgesOnlyWithoutAWall() {
		scene = new Scene();
		// When both edges wrap, all four corners touch. Each of the three live corners then has 2
		// live neighbours and survives, and the empty corner has 3 and is born, so 4 are live.
		// With a wall each live corner has none, and all die.
		var corners = new[] { (0, 0), (0, 39), (39, 0), (39, 39) };
		foreach (bool wall in new[] { false, true }) {
			scene.Press(wall ? "NoWall" : "Wall");
			foreach (var corner in corners) {
				scene.Tap(corners.Where(c => c != corner).ToArray());
				scene.Press("Start");
				scene.Frames(1);
				Assert.Equal(!wall, scene.Cells()[corner.Item1, corner.Item2]);
				Assert.Equal(wall ? 0 : 4, Live());
				scene.Press("Stop");
			}
		}
	}

	[Fact]
	public void StartRunsTheRandPattern() {
		scene = new Scene();
		scene.Press("Rand");
		var pattern = scene.Cells();
		Assert.NotEqual(0, Live());
		scene.Press("Start");
		Assert.Equal(pattern, scene.Cells());
	}

	[Fact]
	public void RewindRestoresTheStartingPatternSizeAndWall() {
		scene = new Scene();
		scene.Press("Rewind");
		Assert.True(Live() == 0 && Shown("NoWall"));
		scene.Press("NoWall");
		scene.Tap((3, 1), (3, 2), (3, 3), (2, 3), (1, 2));
		var pattern = scene.Cells();
		scene.Press("Start");
		scene.Frames(10);
		scene.Press("Stop");
		// The size, the slider and the wall are all changed before Rewind, which must bring back
		// the tapped glider, 40 on the display and the wall button.
		scene.Slide(20);
		scene.Press("Wall");
		scene.Press("Rewind");
		Assert.Equal(pattern, scene.Cells());
		Assert.True(Shown("LabelDisplay \"40\"") && Shown("Wall") && !Shown("NoWall"));
	}

	[Fact]
	public void SliderResizesTheGridAndRefitsTheCamera() {
		scene = new Scene();
		scene.Slide(20);
		Assert.Equal(20, scene.Cells().GetLength(0));
		Assert.True(Shown("LabelDisplay \"20\""));
		scene.Tap((19, 19));
		Assert.True(scene.Cells()[19, 19] && Live() == 1);
		// The stub slider clamps 5 up to its MinValue of 10, so the grid becomes 10 wide.
		scene.Slide(5);
		Assert.Equal(10, scene.Cells().GetLength(1));
		Assert.True(Shown("LabelDisplay \"10\""));
	}

	[Fact]
	public void RecordingRunsAfterASecondAndSharesOnStop() {
		scene = new Scene();
		scene.Press("Cam");
		Assert.True(Shown("Rec") && !Shown("Start"));
		scene.Press("Rec");
		scene.Press("RecStop");
		scene.Tap((5, 4), (5, 5), (5, 6));
		scene.Frames(61);
		Assert.True(scene.Cells()[5, 4] && Shown("Start"));
		scene.Press("Cam");
		scene.Press("Rec");
		Assert.True(Shown("RecStop") && !Shown("Rec"));
		Assert.Contains("Everyplay: recording started", log.ToString());
		// One second is 60 frames of stub time; the blinker must still be unchanged after them and
		// must flip on the 61st frame.
		scene.Frames(60);
		Assert.True(scene.Cells()[5, 4]);
		scene.Frames(1);
		Assert.True(scene.Cells()[4, 5] && !scene.Cells()[5, 4]);
		scene.Press("RecStop");
		Assert.Contains("Everyplay: recording stopped", log.ToString());
		Assert.Contains("Everyplay: metadata GAMEofLIFE = GAME of LIFE", log.ToString());
		Assert.Contains("Everyplay: sharing view opened", log.ToString());
		Assert.True(Shown("Start") && Live() == 0);
		scene.Press("Cam");
		scene.Press("Cam");
		Assert.True(Shown("Start") && !Shown("Rec"));
		scene.Press("Start");
		scene.Press("Cam");
		Assert.True(Shown("Start") && Live() == 0);
		scene.Press("Every");
		Assert.Contains("Everyplay: opened", log.ToString());
	}

	[Fact]
	public void ReviewPanelFadesWithABannerAndIgnoresClicksMidFade() {
		scene = new Scene();
		scene.Info();
		Assert.True(scene.Panel.IsVisible);
		scene.Frames(1);
		// The banner stub reports "shown" on the frame after its creation.
		Assert.Equal(1, Count(" shown"));
		scene.Frames(7);
		// A click 8 frames into the fade-in must be ignored; the fade completes on the 9th frame.
		scene.Info();
		Assert.True(scene.Panel.Opacity < 1);
		scene.Frames(1);
		Assert.Equal(1, scene.Panel.Opacity);
		scene.Info();
		scene.Frames(9);
		Assert.True(!scene.Panel.IsVisible && scene.Panel.Opacity == 0);
		Assert.Equal(1, Count(" destroyed"));
		scene.Info();
		scene.Frames(1);
		Assert.True(Count(" created") == 2 && Count(" shown") == 2);
		// A close click on a panel already hidden elsewhere must not leave later clicks ignored.
		scene.Frames(9);
		scene.Panel.IsVisible = false;
		scene.Info();
		scene.Info();
		Assert.True(scene.Panel.IsVisible);
	}

	[Theory]
	[InlineData("ja-JP", "TextLabel_JP TextLabel_BSM TextLabel_Review_title_JP TextLabel_Review_body_JP Button_Rate_JP Button_Cancel_JP")]
	[InlineData("de-DE", "TextLabel TextLabel_BSM TextLabel_Review_title TextLabel_Review_body Button_Rate Button_Cancel")]
	[InlineData("", "TextLabel TextLabel_BSM_EN TextLabel_Review_title TextLabel_Review_body Button_Rate Button_Cancel")]
	public void ReviewPanelLabelsFollowTheSystemLanguage(string culture, string labels) {
		// The invariant culture ("") has the two-letter name "iv", which the stub maps to English.
		// "de" maps to German, and German shows the English texts except for the BSM label.
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		scene = new Scene();
		scene.Info();
		// The order of the expected names follows PanelControls, which the scene fills in the
		// order of Panel_InfoEvents' fields.
		Assert.Equal(labels.Split(' '), scene.PanelControls.Where(c => Shown(c.gameObject.name)).Select(c => c.gameObject.name));
	}

	[Fact]
	public void LongRunsMayShowAnAdOnStopButRecordedRunsNever() {
		scene = new Scene();
		// Seeded after the scene is built, so the random draws of the runs below repeat from one
		// test run to the next.
		UnityEngine.Random.seed = 1;
		scene.Slide(10);
		for (int run = 0; run < 100 && !log.ToString().Contains("interstitial shown") && !scene.Panel.IsVisible; run++) {
			scene.Press("Cam");
			scene.Press("Rec");
			// 660 frames is 11 seconds of stub time and 600 frames is 10 seconds; a recorded run
			// must never end with an ad or the review panel.
			scene.Frames(660);
			scene.Press("RecStop");
			Assert.False(log.ToString().Contains("interstitial shown") || scene.Panel.IsVisible);
			scene.Press("Start");
			Assert.Contains("interstitial loaded", log.ToString());
			scene.Frames(600);
			scene.Press("Stop");
		}
		Assert.True(log.ToString().Contains("interstitial shown") || scene.Panel.IsVisible);
	}
}
