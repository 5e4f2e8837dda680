// Stand-in for the Daikon Forge GUI, which can't be had here: controls that keep their state and signal
// their events to the scripts of their object; nothing is drawn.
using System;
using UnityEngine;

public class dfControl : MonoBehaviour {
	public bool IsVisible = true;
	public float Opacity = 1;

	/// <summary>The host's mouse press on this control.</summary>
	public void MouseDown() => Signal("OnMouseDown", this, new dfMouseEventArgs());
	public void MouseUp() => Signal("OnMouseUp", this, new dfMouseEventArgs());

	protected void Signal(string eventName, params object[] args) => gameObject.Deliver(eventName, args, false);
}

public class dfPanel : dfControl { }

public class dfButton : dfControl { }

public class dfLabel : dfControl {
	public string Text;
}

public class dfSlider : dfControl {
	public float MinValue, MaxValue = 100;
	float value;

	/// <summary>Kept between MinValue and MaxValue; a change signals OnValueChanged.</summary>
	public float Value {
		get => value;
		set {
			float v = Math.Max(MinValue, Math.Min(MaxValue, value));
			if (v == this.value)
				return;
			this.value = v;
			Signal("OnValueChanged", this, v);
		}
	}
}

public class dfMouseEventArgs { }

/// <summary>A float that moves linearly from start to end over that many seconds of real time.</summary>
public class dfAnimatedFloat {
	readonly float start, end, seconds, startTime = Time.realtimeSinceStartup;

	public dfAnimatedFloat(float start, float end, float seconds) {
		this.start = start;
		this.end = end;
		this.seconds = seconds;
	}

	public static implicit operator float(dfAnimatedFloat f) => f.start + (f.end - f.start) * Math.Min(1, (Time.realtimeSinceStartup - f.startTime) / f.seconds);
}
