// Stands in for NGUI's widgets (UIRect, UIWidget, sprites, labels, panels, UIRoot): they hold their state; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour {
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect {
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color {
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha {
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width {
		get { return mWidth; }
		set { mWidth = value; }
	}

	public int height {
		get { return mHeight; }
	}

	/// <summary>
	/// Puts the widget on whole pixels.
	/// </summary>
	public virtual void MakePixelPerfect() {
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y), Mathf.RoundToInt(pos.z));
	}
}

public class UIBasicSprite : UIWidget {
	[SerializeField] protected float mFillAmount = 1f;

	public float fillAmount {
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UISprite : UIBasicSprite {
	[SerializeField] string mSpriteName;

	/// <summary>
	/// Size of the sprite in its atlas (0 when unknown); set by whoever builds the scene.
	/// </summary>
	public int sourceWidth;
	public int sourceHeight;

	public string spriteName {
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	/// <summary>
	/// Gives the sprite its source size, when known.
	/// </summary>
	public override void MakePixelPerfect() {
		if (sourceWidth > 0 && sourceHeight > 0) {
			mWidth = sourceWidth;
			mHeight = sourceHeight;
		}
		base.MakePixelPerfect();
	}
}

public class UILabel : UIWidget {
	[SerializeField] string mText = "";

	public string text {
		get { return mText; }
		set { mText = value; }
	}
}

public class UIPanel : UIRect {
	[SerializeField] float mAlpha = 1f;

	public override float alpha {
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}

/// <summary>
/// Fixed-size scaling: the UI is laid out for manualHeight pixels whatever the screen.
/// </summary>
public class UIRoot : MonoBehaviour {
	public int manualHeight = 720;

	public int activeHeight { get { return manualHeight; } }
}
