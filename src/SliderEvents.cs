/*
 * Slider handlers: pressing removes touch cells and clears rewind mode so Reset reads the slider,
 * releasing rebuilds the grid at the new size, and moving shows the whole-number value.
 */
using UnityEngine;

public class SliderEvents : MonoBehaviour {

	public GameObject Cntl;
	private Prefab prefab;
	public GameObject LabelDisplay;
	private dfLabel display_label;
    private dfSlider _slider;
	private int castVal;

	// Use this for initialization
	public void Start () {
		prefab = Cntl.GetComponent<Prefab>();
		display_label = LabelDisplay.GetComponent<dfLabel>();
		_slider = GetComponent<dfSlider>();
	}

	public void OnMouseDown(dfControl control, dfMouseEventArgs mouseEvent)
    {
		prefab.SendMessage("DestroyPre");
		prefab.rewindFlg = false;
    }

	public void OnMouseUp(dfControl control, dfMouseEventArgs mouseEvent)
    {
		prefab.SendMessage("initPrefab");
		// Reset resizes arrays, pool and camera to the slider value and starts the border
		// animation.
		prefab.SendMessage("Reset");
    }

	public void OnValueChanged(dfControl control, float value)
    {
		castVal = (int)_slider.Value;
		display_label.Text = castVal.ToString("0");
    }
}
