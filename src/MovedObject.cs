using UnityEngine;
using System.Collections;

/// <summary>
/// Moves objects along a straight line as coroutines that the caller starts.
/// </summary>
public class MovedObject : MonoBehaviour {
	
	public static MovedObject use;
	
	void Start() {
		use = this;
	}
	
	public IEnumerator ToPoint(MoveType type, float seconds, Transform trans, Vector3 target) {
		return Move(trans, target, seconds, false);
	}
	
	/// <summary>
	/// Like ToPoint, but ends quietly if the object is destroyed on the way.
	/// </summary>
	public IEnumerator TranslationSafe(Transform trans, Vector3 target, float seconds, MoveType type) {
		return Move(trans, target, seconds, true);
	}
	
	IEnumerator Move(Transform trans, Vector3 target, float seconds, bool safe) {
		Vector3 start = trans.position;
		float t = 0f;
		float rate = (seconds > 0) ? 1 / seconds : 1;
		
		while(t < 1.0f) {
			t += Time.deltaTime * rate;
			
			if(t > 1.0f)
				t = 1.0f;
			
			if(safe && !trans)
				yield break;
			
			trans.position = start + (target - start) * t;
			
			if(t < 1.0f)
				yield return null;
		}
	}
}
