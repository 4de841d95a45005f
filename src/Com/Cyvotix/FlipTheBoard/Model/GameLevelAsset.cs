/*
 * Stores a level definition as a ScriptableObject: an index, a board size that defaults to 3, and
 * element lists for the front and rear sides.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Com.Cyvotix.FlipTheBoard.Model {
    [Serializable]
	public class BoardElementAsset
	{
		public int ElementId;
		public ElementTypes ElementType; //type enum of element
		public BubbleColors ElementColor;
	}

	public class GameLevelAsset : ScriptableObject
	{
		public int LevelIndex;
		public List<BoardElementAsset> FrontElements;
		public List<BoardElementAsset> RearElements;
		public int BoardSize = 3;
	}
}
