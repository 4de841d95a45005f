/*
 * On Start, adds an instance of the assigned prefab as a child of this object through NGUI's
 * AddChild helper.
 */
using UnityEngine;

namespace Com.Cyvotix.Framework {
	/// <summary>
	/// Der standard way in Unity um Objekte in ein Prefab dynamisch zurufügen
	/// </summary>
	public class InstantiateOnStart : MonoBehaviour {
		/// <summary>
		/// The prefab, Z.B. SimpleButton eine vordefinierter button
		/// </summary>
		public GameObject prefab;

		void Start () {
			NGUITools.AddChild (gameObject, prefab);
		}

	}
}
