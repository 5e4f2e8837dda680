// Builds in code what the game's Unity scene holds, loads it, and drives it the way the engine and a
// player would: button clicks, touches, the slider, frames; Show prints the screen as text.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class Scene {
	public readonly GameObject Cntl;
	public readonly Prefab Prefab;
	public readonly Camera Camera;
	public readonly dfSlider Slider;
	public readonly dfPanel Panel;
	public readonly List<dfControl> PanelControls = new List<dfControl>();

	public Scene() {
		Engine.Clear();
		Screen.width = 1080;
		Screen.height = 1920;
		Camera = new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("SoundManager").AddComponent<SoundManager>().BGM = new[] { new AudioClip { name = "BGM_Start" } };

		Cntl = new GameObject("Cntl");
		Prefab = Cntl.AddComponent<Prefab>();
		Prefab.Cam = Camera;
		Prefab.poolCube_1 = Prefab.cube_1 = Template("Cube_1");
		Prefab.cube_0 = Template("Cube_0", "Prefabs");
		Prefab.cube_0.AddComponent<BoxCollider>();
		Prefab.cube_Run = Template("Cube_Run", "Run");
		Prefab.wallAnimation = Template("WallAnimation");
		Prefab._wallAnimation = Template("NoWallAnimation");
		Prefab.recAnimation = Template("RecAnimation");
		Prefab.rewindAnimation = Template("RewindAnimation");
		Prefab.randAnimation = Template("RandAnimation");
		Prefab.LabelLife = Control<dfLabel>("LabelLife").gameObject;
		Prefab.LabelBirth = Control<dfLabel>("LabelBirth").gameObject;
		Prefab.LabelDeath = Control<dfLabel>("LabelDeath").gameObject;
		Prefab.Button_start = Control<dfButton>("Start").gameObject;
		Prefab.Button_stop = Control<dfButton>("Stop").gameObject;
		Prefab.Button_Rec = Control<dfButton>("Rec").gameObject;
		Prefab.Button_RecStop = Control<dfButton>("RecStop").gameObject;
		Prefab.Button_Wall = Control<dfButton>("Wall", false).gameObject;
		Prefab.Button_NoWall = Control<dfButton>("NoWall").gameObject;

		Slider = Control<dfSlider>("Slider");
		Slider.MinValue = 10;
		Slider.MaxValue = 40;
		Slider.Value = 40;
		Prefab.Slider = Slider.gameObject;
		var sliderEvents = Slider.gameObject.AddComponent<SliderEvents>();
		sliderEvents.Cntl = Cntl;
		var display = Control<dfLabel>("LabelDisplay");
		display.Text = "40";
		sliderEvents.LabelDisplay = display.gameObject;

		Panel = Control<dfPanel>("PanelReview", false);
		Panel.Opacity = 0;
		Prefab.PanelReview = Panel.gameObject;
		var info = Panel.gameObject.AddComponent<Panel_InfoEvents>();
		info.PanelInfo = Panel.gameObject;
		// The panel's twelve labels and buttons, each set in the field of its own name as the inspector does.
		foreach (var field in typeof(Panel_InfoEvents).GetFields().Where(f => f.Name.StartsWith("TextLabel") || f.Name.StartsWith("Button"))) {
			dfControl control = field.Name.StartsWith("Button") ? Control<dfButton>(field.Name) : Control<dfLabel>(field.Name);
			PanelControls.Add(control);
			field.SetValue(info, control.gameObject);
		}
		Engine.Frame();
	}

	static GameObject Template(string name, string tag = "Untagged") => Engine.Template(new GameObject(name) { tag = tag });

	static T Control<T>(string name, bool visible = true) where T : dfControl, new() {
		var control = new GameObject(name).AddComponent<T>();
		control.IsVisible = visible;
		return control;
	}

	public void Frames(int count) {
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	/// <summary>A button click, bound the way the scene binds it: PressButton with the button's name.</summary>
	public void Press(string button) => Cntl.SendMessage("PressButton", button);

	public void Info() => Panel.SendMessage("ClickInfo");

	public void Slide(int value) {
		Slider.MouseDown();
		Slider.Value = value;
		Slider.MouseUp();
	}

	/// <summary>A touch: Began on the first cell, Moved on each next, then Ended; one frame each.</summary>
	public void Tap(params (int row, int col)[] cells) {
		for (int i = 0; i < cells.Length; i++)
			Engine.Frame(Touch(cells[i], i == 0 ? TouchPhase.Began : TouchPhase.Moved));
		Engine.Frame(Touch(cells[cells.Length - 1], TouchPhase.Ended));
	}

	Touch Touch((int row, int col) cell, TouchPhase phase) {
		var point = Camera.WorldToScreenPoint(new Vector3(cell.col, cell.row, 0));
		return new Touch(new Vector2(point.x, point.y), phase);
	}

	/// <summary>The shown live cells: the active clones of the live-cell object, at their positions.</summary>
	public bool[,] Cells() {
		var cells = new bool[Prefab.maxRow, Prefab.maxCol];
		foreach (var go in Engine.Objects.Where(o => o.activeSelf && o.name.Contains(',') && o.tag == "Untagged"))
			cells[(int)go.transform.position.y, (int)go.transform.position.x] = true;
		return cells;
	}

	/// <summary>The grid, top row first (# live, * border marker, . empty), then the visible controls.</summary>
	public string Show() {
		var text = new StringBuilder();
		var cells = Cells();
		var markers = GameObject.FindGameObjectsWithTag("Run").Select(o => o.transform.position).ToList();
		for (int row = Prefab.maxRow - 1; row >= 0; row--) {
			for (int col = 0; col < Prefab.maxCol; col++)
				text.Append(markers.Any(p => p.x == col && p.y == row) ? '*' : cells[row, col] ? '#' : '.');
			text.AppendLine();
		}
		foreach (var control in Engine.Objects.Where(o => o.activeSelf).Select(o => o.GetComponent<dfControl>()))
			if (control != null && control.IsVisible && (Panel.IsVisible || !PanelControls.Contains(control)))
				text.AppendLine(control.gameObject.name + (control is dfLabel label && label.Text != null ? " \"" + label.Text + "\"" : "")
					+ (control.Opacity < 1 ? " (opacity " + control.Opacity.ToString("0.00") + ")" : ""));
		return text.ToString();
	}
}
