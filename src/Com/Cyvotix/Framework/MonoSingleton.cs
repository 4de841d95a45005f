/*
 * Base of the one-per-scene managers. Instance finds the component in the scene, or creates a
 * GameObject carrying it; Init runs once, at Awake or at the first Instance, whichever comes first.
 */
using UnityEngine;

namespace Com.Cyvotix.Framework
{
	public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
	{
		private static T _instance;
		private bool _isInited;

		public static T Instance
		{
			get
			{
				// A destroyed instance compares equal to null, so a fresh scene finds its own.
				if (_instance == null)
				{
					_instance = FindObjectOfType(typeof(T)) as T;
					if (_instance == null)
					{
						_instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}
				_instance.InitOnce();
				return _instance;
			}
		}

		protected void Awake()
		{
			if (_instance == null)
			{
				_instance = (T) this;
			}
			InitOnce();
		}

		private void InitOnce()
		{
			if (!_isInited)
			{
				_isInited = true;
				Init();
			}
		}

		public virtual void Init()
		{
		}
	}
}
