// Stand-in for Everyplay, a recording and sharing service that can't be had here: nothing is recorded
// or shared; each call logs what it did.
using UnityEngine;

public class Everyplay {
	public static readonly Everyplay SharedInstance = new Everyplay();

	public void StartRecording() => Debug.Log("Everyplay: recording started");
	public void StopRecording() => Debug.Log("Everyplay: recording stopped");
	public void ShowSharingModal() => Debug.Log("Everyplay: sharing view opened");
	public static void SetMetadata(string key, object value) => Debug.Log("Everyplay: metadata " + key + " = " + value);
	public static void Show() => Debug.Log("Everyplay: opened");
}
