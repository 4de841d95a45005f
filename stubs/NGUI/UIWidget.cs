// Stand-in for NGUI's widgets: UIWidget (colour, alpha, MakePixelPerfect restores the size it
// woke with and rounds its position), UILabel (text) and UISprite.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	private Vector3 _pixelScale = Vector3.one;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	void Awake()
	{
		_pixelScale = transform.localScale;
	}

	public void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3((float)System.Math.Round(p.x), (float)System.Math.Round(p.y), p.z);
		transform.localScale = _pixelScale;
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
}
