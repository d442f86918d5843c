/*
 * Keeps music and sound volumes as static steps from 0 to 10, shared across scenes.
 */
using UnityEngine;

public class GameAudio : MonoBehaviour {
	
	private static int musicVolume = 7;
	private static int sfxVolume = 7;
	
	public static float GetMusicVol () {
		return musicVolume/10f;
	}
	
	public static float GetSfxVol () {
		return sfxVolume/10f;
	}
	
	/// <summary>
	/// Adds v to the current step instead of replacing it, so 7 plus 5 clamps to 10. The getters
	/// return step divided by 10.
	/// </summary>
	public static void SetSfxVol (int v) {
		sfxVolume = Mathf.Clamp(sfxVolume + v, 0, 10);
	}
	
	public static void SetMusicVol (int v) {
		musicVolume = Mathf.Clamp(musicVolume + v, 0, 10);
	}
}
