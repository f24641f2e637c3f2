/*
 * Central audio control reached through static members that forward to the instance set in Start.
 * Three serialized sources play music, ambient loops and interface one-shots from enumListTrack,
 * indexed by msTrack values where negative means no fixed track. Scene sources register through
 * ToList so the sound-volume setting reaches them. Music either loops one track or runs the random
 * playlist coroutine, ambient changes cross-fade in a coroutine guarded by flags, and Stop fades
 * the whole AudioListener out or in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {
	
	[SerializeField]
	[HideInInspector]
	private Transform transAudioListener;
	
	private bool startFade, lastStop;
	
	/// <summary>
	/// SoundSource starts as the same 40-slot array as clearSoundSource; only a resize in ToList
	/// gives it a separate array.
	/// </summary>
	static int currentSource = 0, startCountSource = 40;
	
	static AudioSource[] clearSoundSource = new AudioSource[startCountSource];
	
	static AudioSource[] SoundSource = clearSoundSource;
	
	public static msTrack PlayMusik {
		set {
			use._PlayMusik = value;
		}
	}
	
	public static msTrack PlayAmbient {
		set {
			use._PlayAmbient = value;
		}
	}
	
	public static msTrack PlayGUI {
		set {
			use._PlayGUI = value;
		}
	}
	
	public static float VolumeMusik {
		set {
			use.sourceMusik.SetVolume(value);
		}
	}
	
	public static float VolumeSound{ 
		set{
			use.SoundSetVolume = value;
		}
	}
	
	public static bool offsetListener{
		set {
			use.transAudioListener.LSetY((value) ? 100 : 0);
		}
	}
	
	/// <summary>
	/// The ambient and GUI sources take the curved value through smoothSound, while registered
	/// scene sources get the raw value.
	/// </summary>
	float SoundSetVolume {
		set {
			
			sourceAmbient.SetVolume(value);
			sourceGUI.SetVolume(value);
			
			for(int i = 0; i < currentSource; i++) {
				if(SoundSource[i] != null)
					SoundSource[i].volume = value;
			}
		}
	}
	
	/// <summary>
	/// After a resize this drops back to the 40-slot array. Old references stay in it but lie
	/// beyond currentSource, so they are no longer updated until overwritten.
	/// </summary>
	public static void ClearSoundSource() {
		SoundSource = clearSoundSource;
		currentSource = 0;
		startCountSource = 40;
	}
	
	public static AudioSource ToList {
		set {
			if(value != null) {

				// Grows one slot at a time once past capacity: the 41st source resizes the array
				// to 41 and lands at index 40.
				currentSource++;

				if(currentSource > startCountSource) {
					
					System.Array.Resize(ref SoundSource, currentSource);
					startCountSource = currentSource;
				}
				
				SoundSource[currentSource - 1] = value;
				SoundSource[currentSource - 1].volume = Player.optionsSoundValue;
			}
		}
	}
	
	[SerializeField]
	private AudioSource sourceAmbient;
	
	[SerializeField]
	private AudioSource sourceMusik;
	
	[SerializeField]
	private AudioSource sourceGUI;
	
	[SerializeField]
	private AudioClip[] gameListTrack;
	
	[SerializeField]
	private AudioClip[] ambientLocation;
	
	[SerializeField]
	private AudioClip[] enumListTrack;
	
	int countFirstRandMusik = 6, countAllMusik = 10;
	
	IEnumerator gameTracksPlay() {

		startGameMusik = true;
		
		_PlayAmbient = msTrack.GameAmbient; 
		
		while(true) {
			// Values 0 to 6 of 10 give a 70% chance of a track from indices 0 to 5, and otherwise
			// one from 6 to 9. gameListTrack therefore needs at least 10 clips.
			bool left = Random.Range(0, 10) < 7;
			
			sourceMusik.clip = gameListTrack[Random.Range(
				(left) ? 0 : countFirstRandMusik, (left) ? countFirstRandMusik : countAllMusik)];
			
			sourceMusik.Play();
			yield return new WaitForSeconds(sourceMusik.clip.length);
		}
	}
	
	[SerializeField]
	private GameObject soundManager;
	
	bool startGameMusik, startAmbientSound, changeAmbient;
	int indexCurrentAmbient;
	
	IEnumerator FadeListener(bool fade, float time) {
		
		float t = 0f;
		// A zero time gives rate 1, so the fade takes about one second instead of dividing by
		// zero.
		float rate = (time > 0) ? 1 / time : 1;
		float start = (fade) ? 1 : 0;
		float end = (fade) ? 0 : 1;
		float _value = start;
		
		AudioListener.volume = 1;
		AudioListener.pause = false;
		
		// The loop ends early when a later Stop request flips lastStop, leaving the newer request
		// in charge.
		while (t < 1.0f && fade == lastStop) {
			t += Time.smoothDeltaTime * rate;
			_value = Mathf.Lerp(start, end, t);
			AudioListener.volume = _value;
			
			if (t > 0.999f) {
				t = 1.0f;
				AudioListener.volume = end;
			}
			
			yield return null;
		}
		
		// Only a fade-out still wanted at the end pauses the listener, clears both clips, resets
		// the music and ambient flags and deactivates soundManager.
		if(fade && lastStop) {
			AudioListener.pause = true;
			sourceAmbient.clip = null;
			sourceMusik.clip = null;
			startAmbientSound = false;
			startGameMusik = false;
			indexCurrentAmbient = 0;
		}
		
		startFade = false;
		
		if(fade && lastStop)
			soundManager.active = false;
	}
	
	public static bool Stop {
		set {
			use._Stop = value;
		}
	}
	
	bool _Stop {
		set {
			
			// A call that comes during a fade does not queue. It sets the pause state and full
			// volume at once, and a running fade the other way stops short.
			lastStop = value;
			if(!startFade) {
				
				startFade = true;
				
				if(!soundManager.active)
					soundManager.active = true;

				StartCoroutine(FadeListener(value, 1f));
				
			} else {
				
				AudioListener.pause = value;
				AudioListener.volume = 1;
				
				Debug.LogWarning("Преждевременное обращение к слушателю");
			}
		}
	}
	
	IEnumerator FadeSource(bool fade, AudioSource curSource, float time){
		
		float curVal = Player.optionsSoundValue;
		
		// At a zero sound setting nothing fades. Otherwise, fading out lerps the raw volume from
		// its current level to 0, and fading in lerps from 0 to the setting through the SetVolume
		// curve. Both stop as soon as stopFade is set.
		if(Mathf.Approximately(curVal, 0f))
			yield break;
		
		float t = 0f;
		float rate = 1 / time;
		float start = (fade) ? curSource.volume : 0;
		float end = (fade) ? 0 : curVal;
		float val = 0;
		
		while (t < 1.0f && !stopFade) {
			t += Time.smoothDeltaTime * rate;
			
			val = Mathf.Lerp(start, end, t);
			
			if(fade)
				curSource.volume = val;
			else
				curSource.SetVolume(val);
			
			if(t > 0.99f)
				t = 1;
			
			yield return null;
		}
	}
	
	bool stopFade;
	
	IEnumerator _PlayAmbientSound() {
		
		// A change already in its fade-in phase is interrupted: stopFade ends that FadeSource, and
		// the five-frame wait gives it time to see the flag.
		if(startAmbientSound && changeAmbient) {
			stopFade = true;
			int delay = 5;
			while(delay > 0) {
				yield return null;
				--delay;
			}
		}
		
		changeAmbient = false;
		startAmbientSound = true;
		stopFade = false;
		
		if(sourceAmbient.isPlaying) {
			// Fade times scale with the setting: 0.8 gives 1 second out and 2.4 seconds in.
			if(Player.optionsSoundValue > 0)
				yield return StartCoroutine(FadeSource(true, sourceAmbient, 1.25f * Player.optionsSoundValue));
			sourceAmbient.Stop();
		}
		
		sourceAmbient.volume = 0;
		
		// Non-negative indices pick a fixed track; otherwise the clip follows
		// Player.currentLocation, counted from 1.
		sourceAmbient.clip = (indexCurrentAmbient > -1) ? enumListTrack[indexCurrentAmbient] :
			ambientLocation[Player.currentLocation - 1];
		
		changeAmbient = true;
		sourceAmbient.Play();
				
		if(Player.optionsSoundValue > 0)
			yield return StartCoroutine(FadeSource(false, sourceAmbient, 3f * Player.optionsSoundValue));
		
		if(!stopFade)
			sourceAmbient.SetVolume(Player.optionsSoundValue);
		
		startAmbientSound = false;
		stopFade = false;
	}
	
	msTrack _PlayAmbient {
		set {
			int next = (int) value;
			
			// A request during the fade-out phase only updates the index, which the running
			// coroutine reads when it picks the clip.
			if(next != indexCurrentAmbient) {
			
				indexCurrentAmbient = next;
				
				if(!startAmbientSound || (startAmbientSound && changeAmbient))
					StartCoroutine(_PlayAmbientSound());
			}
		}
	}
	
	msTrack _PlayMusik {
		set {
			int next = (int)value;
			
			if(startGameMusik) {
				startGameMusik = false;
				StopCoroutine("gameTracksPlay");
			}
			
			sourceMusik.loop = false;
			
			if(sourceMusik.isPlaying)
				sourceMusik.Stop();
			
			if(next > -1) {
				sourceMusik.clip = enumListTrack[next];
				sourceMusik.loop = true;
				sourceMusik.Play();
			} else if(next == -1 && !startGameMusik) {
				
				StartCoroutine("gameTracksPlay");
			}
		}
	}
	
	msTrack _PlayGUI {
		set {
			int nextTrack = (int)value;
			
			if(nextTrack > -1 && Player.optionsSoundValue > 0f) {
				sourceGUI.PlayOneShot(enumListTrack[nextTrack], Player.optionsSoundValue);
			}
		}
	}
	
	public static void PlayGameScene(AudioSource curSource, msTrack playTrack) {
		use._PlayGameScene(curSource, playTrack, 0, false, true);
	}
	
	public static void PlayGameScene(AudioSource curSource, msTrack playTrack, ulong delaySecond) {
		use._PlayGameScene(curSource, playTrack, delaySecond, false, false);
	}
	
	public static void PlayGameScene(AudioSource curSource, msTrack playTrack, ulong delaySecond, bool Loop, bool OneShot) {
		use._PlayGameScene(curSource, playTrack, delaySecond, Loop, OneShot);
	}
	
	public static void Stopped(AudioSource myAudio) {
		use._Stopped(myAudio);
	}
	
	void _Stopped(AudioSource myAudio) {
		if(!myAudio)
			return;
		
		if(myAudio.isPlaying) {
			myAudio.Stop();
			myAudio.loop = false;
		}
	}
	
	/// <summary>
	/// OneShot ignores delay and Loop, and plays nothing at zero volume. Otherwise the clip
	/// replaces the source's current one. The delay is in seconds; Play takes samples at 44100 Hz.
	/// </summary>
	void _PlayGameScene(AudioSource curSource, msTrack playTrack, ulong delay, bool Loop, bool OneShot) {
		if(!curSource)
			return;
		
		int indexTrack = (int) playTrack;
		float curVolume = Player.optionsSoundValue;
		
		if(indexTrack > -1) {
			if(OneShot) {
				if(curVolume > 0f) {
					curSource.PlayOneShot(enumListTrack[indexTrack], curVolume);
				}
			} else {
				
				if(curSource.isPlaying)
					curSource.Stop();
			
				curSource.clip = enumListTrack[indexTrack];
				curSource.volume = curVolume;
				curSource.loop = Loop;
				// Two seconds of delay become 88200 samples.
				curSource.Play(delay * 44100);
			}
		}
	}
	
	static SoundManager use;
	
	// Use this for initialization
	void Start () {
		// Every static member dereferences use, so none of them works before this Start runs.
		use = this;
	}
}
