using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Model {
    /// <summary>
	/// Holds pairs of pack name to array of folder name of sets
	/// </summary>
	[Serializable]
	public class PackSetInfo
	{
		public string packName;
		public List<string> setNames = new List<string>();
		public PackSetInfo(string packName)
		{
			this.packName = packName;
		}

		public void AddSetName(string setName)
		{
			setNames.Add(setName);
		}
	}

    public class PackSetsInfoHolder : ScriptableObject
	{
		public List<PackSetInfo> packInfo = new List<PackSetInfo>();

	}
}
