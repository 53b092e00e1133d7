using UnityEngine;

public static class SaveGame {
	/// <summary>
	/// Writes the saved values to storage.
	/// </summary>
	public static void Save() {
		PlayerPrefs.Save();
	}
}
