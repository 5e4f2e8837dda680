using UnityEngine;

public enum FieldSound {
	FS_Start
}

/// <summary>
/// Plays the background music. The scene holds one; Prefab reaches it through Instance.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager Instance;
	public AudioClip[] BGM;
	private AudioSource audioSource;

	void	Awake(){
		Instance = this;
		audioSource = gameObject.AddComponent<AudioSource>();
	}

	public void	PlayBGM(int index){
		audioSource.clip = BGM[index];
		audioSource.loop = true;
		audioSource.Play();
	}
}
