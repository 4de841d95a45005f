/*
 * A pool of one prefab's instances kept under a storage transform, inactive until obtained.
 * It grows by a fixed step when empty, and drops instances that were destroyed with the storage's
 * children when a level was unloaded.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Utilities
{
    public class PrefabPool
    {
        private readonly Transform _prefab;
        private readonly Transform _storage;
        private readonly int _growth;
        private readonly List<Transform> _freeInstances = new List<Transform>();

        public PrefabPool(Transform prefab, Transform storage, int growth, int initialSize)
        {
            _prefab = prefab;
            _storage = storage;
            _growth = growth;
            Grow(initialSize);
        }

        public Transform ObtainPrefab(Vector3 position)
        {
            _freeInstances.RemoveAll(instance => instance == null);
            if (_freeInstances.Count == 0)
            {
                Grow(_growth);
            }

            Transform obtained = _freeInstances[_freeInstances.Count - 1];
            _freeInstances.RemoveAt(_freeInstances.Count - 1);
            obtained.position = position;
            obtained.rotation = _prefab.rotation;
            obtained.gameObject.SetActive(true);
            return obtained;
        }

        public void RecyclePrefab(Transform instance)
        {
            instance.gameObject.SetActive(false);
            _freeInstances.Add(instance);
        }

        private void Grow(int count)
        {
            for (int i = 0; i < count; i++)
            {
                var instance = Object.Instantiate(_prefab) as Transform;
                instance.gameObject.SetActive(false);
                instance.parent = _storage;
                _freeInstances.Add(instance);
            }
        }
    }
}
