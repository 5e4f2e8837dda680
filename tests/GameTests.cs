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

	bool Shown(string line) => scene.Show().Split(Environment.NewLine).Contains(line);

	int Live() => scene.Cells().Cast<bool>().Count(live => live);

	void Counters(int life, int birth, int death) {
		Assert.True(Shown("LabelLife \"LIFE: " + life + "\"") && Shown("LabelBirth \"BIRTH: " + birth + "\"") && Shown("LabelDeath \"DEATH: " + death + "\""), scene.Show());
	}

	[Fact]
	public void StartUpSweepsTheBorderOnceOnAnEmptyGrid() {
		scene = new Scene();
		Assert.Equal(40, scene.Cells().GetLength(0));
		Assert.Equal(40f / 1080 * 1920 / 2, scene.Camera.orthographicSize, 3);
		var visited = new System.Collections.Generic.HashSet<(float, float)>();
		for (int frame = 0; frame < 200; frame++, scene.Frames(1))
			foreach (var marker in GameObject.FindGameObjectsWithTag("Run"))
				visited.Add((marker.transform.position.x, marker.transform.position.y));
		Assert.Equal(4 * 39, visited.Count);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Run"));
		Assert.Equal(0, Live());
		Counters(0, 0, 0);
		Assert.True(Shown("LabelDisplay \"40\"") && Shown("Start") && Shown("NoWall") && !Shown("Wall"));
		Assert.Contains("AudioSource: playing BGM_Start (loop)", log.ToString());
	}
}
