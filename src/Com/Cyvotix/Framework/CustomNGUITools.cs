/*
 * Label helpers NGUI lacks. CalculateLabelSize gives the printed size of a label's text: its
 * longest line by its number of lines, scaled like the label (an NGUI label's scale is its font size).
 */
using UnityEngine;

namespace Com.Cyvotix.Framework
{
	public static class CustomNGUITools
	{
		public static Vector2 CalculateLabelSize(UILabel label)
		{
			string[] lines = label.text.Split('\n');
			int longestLine = 0;
			foreach (string line in lines)
			{
				longestLine = Mathf.Max(longestLine, line.Length);
			}
			Vector3 scale = label.transform.localScale;
			return new Vector2(longestLine * scale.x, lines.Length * scale.y);
		}
	}
}
