// Stand-in for NGUI's NGUITools: AddChild clones a prefab under a parent at local zero, and
// AddWidgetCollider gives an object a box collider around its widgets.
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		return go;
	}

	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();
		float x0 = 0f, y0 = 0f, x1 = 0f, y1 = 0f;
		bool any = false;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
		{
			// A widget is a unit square in its own space.
			Vector3 c = PositionIn(w.transform, go.transform);
			Vector3 half = Vector3.one * 0.5f;
			for (Transform t = w.transform; t != go.transform; t = t.parent) half = Vector3.Scale(half, t.localScale);
			x0 = any ? Mathf.Min(x0, c.x - half.x) : c.x - half.x;
			y0 = any ? Mathf.Min(y0, c.y - half.y) : c.y - half.y;
			x1 = any ? Mathf.Max(x1, c.x + half.x) : c.x + half.x;
			y1 = any ? Mathf.Max(y1, c.y + half.y) : c.y + half.y;
			any = true;
		}
		box.center = new Vector3((x0 + x1) / 2f, (y0 + y1) / 2f, 0f);
		box.size = new Vector3(x1 - x0, y1 - y0, 0f);
		return box;
	}

	// A child's position in an ancestor's space, through positions and scales (no rotations).
	public static Vector3 PositionIn(Transform t, Transform ancestor)
	{
		Vector3 p = Vector3.zero;
		for (; t != null && t != ancestor; t = t.parent) p = t.localPosition + Vector3.Scale(t.localScale, p);
		return p;
	}
}
