using UnityEngine;

public class ArrowHelpsQuest : MonoBehaviour {
	
	bool destroyOnClick;
	
	/// <summary>
	/// The parent is set before this call, so the position is local to it. With typeDestroy the
	/// arrow stays until it is clicked, otherwise it goes after delayDestroy seconds.
	/// </summary>
	public void StartInit(Vector3 localPosition, bool typeDestroy, float delayDestroy) {
		transform.localPosition = localPosition;
		destroyOnClick = typeDestroy;
		
		if(!typeDestroy)
			Destroy(gameObject, delayDestroy);
	}
	
	void OnClick() {
		if(destroyOnClick)
			Destroy(gameObject);
	}
	
}
