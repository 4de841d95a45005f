// Stand-ins for NGUI's UIDraggablePanel (MoveRelative shifts the content while the view stays put)
// and UICenterOnChild (Recenter moves the panel so the child of its grid nearest the view's centre
// sits there, and remembers it as centeredObject).
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	// Where the view's centre lies in the panel's own space.
	public Vector3 viewCenter;

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		viewCenter -= relative;
	}

	// For the host: a drag of the content followed by the snap NGUI does on release.
	public void Drag(Vector3 relative)
	{
		MoveRelative(relative);
		foreach (UICenterOnChild c in GetComponentsInChildren<UICenterOnChild>()) c.Recenter();
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject;

	public void Recenter()
	{
		UIDraggablePanel panel = GetComponentInParent<UIDraggablePanel>();
		UIGrid grid = GetComponent<UIGrid>();
		if (panel == null) return;
		if (grid != null && grid.repositionNow) grid.Reposition();
		Transform best = null;
		Vector3 bestPos = Vector3.zero;
		foreach (Transform t in transform)
		{
			if (t == null) continue;
			Vector3 p = NGUITools.PositionIn(t, panel.transform);
			p.z = panel.viewCenter.z;
			if (best == null || (p - panel.viewCenter).sqrMagnitude < (bestPos - panel.viewCenter).sqrMagnitude)
			{
				best = t;
				bestPos = p;
			}
		}
		if (best == null) return;
		panel.MoveRelative(panel.viewCenter - bestPos);
		centeredObject = best.gameObject;
	}
}
