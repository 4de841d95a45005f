/*
 * Static logging entry point D, with a debug switch and a tag.
 */
using UnityEngine;

namespace Com.Cyvotix.Framework {
	public static class Logger {
		public const bool DebugEnabled = true;
		private const string _logTag =  "<FTB> : ";

		public static void D(string msg) {
			if (DebugEnabled) Debug.Log(_logTag + msg);
		}
	}
}
