// Stand-in for NGUI's widgets (labels and sprites): components that keep their text, sprite name and
// alpha, and draw nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public float alpha = 1;
}

public class UILabel : UIWidget {
	public string text = string.Empty;
}

public class UISprite : UIWidget {
	public string spriteName = string.Empty;
}

public class UISlicedSprite : UISprite {
}
