/*
 * Maps linear 0-to-1 volumes onto a power curve with an exponent of log base 4 of 10, about 1.66,
 * and maps them back.
 */
using UnityEngine;

public static class smoothSound {
	private struct Exponents {
		public static float set = Mathf.Log(10f, 4f);
		public static float get = 1 / set;
	}
	
	public static float SetVolume(this AudioSource audioSource, float value) {
		// Clamps first, so 0.5 is stored as about 0.32 and GetVolume returns 0.5.
		return audioSource.volume = Mathf.Pow(Mathf.Clamp01(value), Exponents.set);
	}

	public static float GetVolume(this AudioSource audioSource) {
		return Mathf.Pow(audioSource.volume, Exponents.get);
	}
	
	public static float Listener {
		get {
			return Mathf.Pow(AudioListener.volume, Exponents.get);
		}
		set {
			AudioListener.volume = Mathf.Pow(Mathf.Clamp01(value), Exponents.set);
		}
	}
}
