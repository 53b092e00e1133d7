using UnityEngine;

/// <summary>
/// Music and sound effects, kept across scenes. While musicEnabled is off no music plays, and
/// while sfxEnabled is off PlaySound plays nothing.
/// </summary>
public class AudioManager : MonoBehaviour {
	private static AudioManager instance;

	public static AudioManager Instance {
		get { return instance; }
	}

	public bool sfxEnabled = true;
	public bool musicEnabled = true;

	/// <summary>
	/// The track asked for last; it plays while music is on.
	/// </summary>
	public string music;
	public int soundsPlayed;

	void Awake() {
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public string PlayingMusic {
		get { return musicEnabled ? music : null; }
	}

	public void PlayMusic(string name) {
		music = name;
	}

	public void PlaySound(string name) {
		if(sfxEnabled) {
			soundsPlayed++;
		}
	}
}
