// Stand-in for NGUI's NGUITools: AddChild clones a prefab under a parent at local zero, and
// AddWidgetCollider makes sure an object has a box collider.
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
		return box != null ? box : go.AddComponent<BoxCollider>();
	}

	// A child's position in an ancestor's space, through positions and scales (no rotations).
	public static Vector3 PositionIn(Transform t, Transform ancestor)
	{
		Vector3 p = Vector3.zero;
		for (; t != null && t != ancestor; t = t.parent) p = t.localPosition + Vector3.Scale(t.localScale, p);
		return p;
	}
}
