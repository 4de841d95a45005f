// Stand-ins for NGUI's UIGrid (lays its active children out in a row, cellWidth apart, at start
// and on the update after repositionNow is set) and UITable (a holder of table cells).
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool repositionNow;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow) Reposition();
	}

	public void Reposition()
	{
		repositionNow = false;
		int x = 0;
		foreach (Transform t in transform)
		{
			if (t == null || !t.gameObject.activeSelf) continue;
			t.localPosition = new Vector3(cellWidth * x++, 0f, t.localPosition.z);
		}
	}
}

public class UITable : MonoBehaviour
{
}
