/*
 * Keeps one PrefabPool per TubeTypes value and hands tube instances out and takes them back. Init
 * finds the board transform and registers each serialized prefab field under its TubeTypes value.
 * It then builds a pool from each registered prefab. ObtainTube draws a tube of a given type at a
 * position, which is how TubeStorage gets every tube it returns. RecycleTube sends an instance
 * back to the pool named by its TubeApplied component, and RecycleAllTubes does this for each
 * straight and turn tube that FindUtils finds. ObtainTube and RecycleTube need Init to have run.
 */
namespace Com.Cyvotix.FlipTheBoard.Storage
{
    using System.Collections.Generic;
    using Framework;
    using UnityEngine;
    using Utilities;

    /// <summary>
    ///     Pool's container. Each member of a collection is initially turned off.
    /// </summary>
    public class TubesPool : MonoSingleton<TubesPool>, ITubesPool
    {
        /// <summary>
        /// Unity serializes these public prefab references. Each one is stored under the TubeTypes
        /// value of the same name in PopulatePrefabsDictionary, so a field wired to the wrong
        /// prefab makes that type's pool hand out the wrong tube.
        /// </summary>
        public Transform straightBigToRight;
        public Transform straightBigToLeft;
        public Transform straightBigDown;
        public Transform straightBigUp;

        public Transform straightMediumToRight;
        public Transform straightMediumToLeft;
        public Transform straightMediumDown;
        public Transform straightMediumUp;

        public Transform turnSmallUpRight;
        public Transform turnSmallUpLeft;
        public Transform turnSmallDownRight;
        public Transform turnSmallDownLeft;
        public Transform turnSmallRightUp;
        public Transform turnSmallRightDown;
        public Transform turnSmallLeftUp;
        public Transform turnSmallLeftDown;

        public Transform turnMediumUpRight;
        public Transform turnMediumUpLeft;
        public Transform turnMediumDownRight;
        public Transform turnMediumDownLeft;
        public Transform turnMediumRightUp;
        public Transform turnMediumRightDown;
        public Transform turnMediumLeftUp;
        public Transform turnMediumLeftDown;

        public Transform straightSmallIntoHoleRight;
        public Transform straightSmallIntoHoleLeft;
        public Transform straightSmallIntoHoleUp;
        public Transform straightSmallIntoHoleDown;

        public Transform straightMediumIntoHoleRight;
        public Transform straightMediumIntoHoleLeft;
        public Transform straightMediumIntoHoleUp;
        public Transform straightMediumIntoHoleDown;

        public Transform straightFromHoleRight;
        public Transform straightFromHoleLeft;
        public Transform straightFromHoleUp;
        public Transform straightFromHoleDown;

        public Transform turnFromHoleUpRight;
        public Transform turnFromHoleUpLeft;
        public Transform turnFromHoleDownRight;
        public Transform turnFromHoleDownLeft;
        public Transform turnFromHoleRightUp;
        public Transform turnFromHoleRightDown;
        public Transform turnFromHoleLeftUp;
        public Transform turnFromHoleLeftDown;


        /// <summary>
        /// _poolGrowth and _smallPoolSize are passed to every PrefabPool, so all tube types share
        /// the same pool settings.
        /// </summary>
        private const int _poolGrowth = 5;
        private const int _largePoolSize = 15;
        private const int _mediumPoolSize = 8;
        private const int _smallPoolSize = 3;

        /// <summary>
        /// _tubePrefabs is only a staging map used to build _tubePools; ObtainTube and RecycleTube
        /// read _tubePools alone.
        /// </summary>
        private IDictionary<TubeTypes, Transform> _tubePrefabs;
        private IDictionary<TubeTypes, PrefabPool> _tubePools;
        private Transform _storage;

        public override void Init()
        {
            // The board transform is looked up once here and handed to every pool as its second
            // constructor argument.
            _storage = FindUtils.FindBoard();

            // The dictionaries must exist before they are filled. Prefabs must also be registered
            // before the pools are built, because each pool is created from its prefab entry.
            InitDictionaries();
            PopulateDictionaries();
        }

        private void PopulateDictionaries()
        {
            PopulatePrefabsDictionary();
            PopulateTubePoolsDictionary();
        }

        private void InitDictionaries()
        {
            _tubePrefabs = new Dictionary<TubeTypes, Transform>();
            _tubePools = new Dictionary<TubeTypes, PrefabPool>();
        }

        private void PopulatePrefabsDictionary()
        {
            _tubePrefabs.Add(TubeTypes.StraightBigToRight, straightBigToRight);
            _tubePrefabs.Add(TubeTypes.StraightBigToLeft, straightBigToLeft);
            _tubePrefabs.Add(TubeTypes.StraightBigDown, straightBigDown);
            _tubePrefabs.Add(TubeTypes.StraightBigUp, straightBigUp);

            _tubePrefabs.Add(TubeTypes.StraightMediumToRight, straightMediumToRight);
            _tubePrefabs.Add(TubeTypes.StraightMediumToLeft, straightMediumToLeft);
            _tubePrefabs.Add(TubeTypes.StraightMediumDown, straightMediumDown);
            _tubePrefabs.Add(TubeTypes.StraightMediumUp, straightMediumUp);

            _tubePrefabs.Add(TubeTypes.TurnSmallUpRight, turnSmallUpRight);
            _tubePrefabs.Add(TubeTypes.TurnSmallUpLeft, turnSmallUpLeft);
            _tubePrefabs.Add(TubeTypes.TurnSmallDownRight, turnSmallDownRight);
            _tubePrefabs.Add(TubeTypes.TurnSmallDownLeft, turnSmallDownLeft);
            _tubePrefabs.Add(TubeTypes.TurnSmallRightUp, turnSmallRightUp);
            _tubePrefabs.Add(TubeTypes.TurnSmallRightDown, turnSmallRightDown);
            _tubePrefabs.Add(TubeTypes.TurnSmallLeftUp, turnSmallLeftUp);
            _tubePrefabs.Add(TubeTypes.TurnSmallLeftDown, turnSmallLeftDown);

            _tubePrefabs.Add(TubeTypes.TurnMediumUpRight, turnMediumUpRight);
            _tubePrefabs.Add(TubeTypes.TurnMediumUpLeft, turnMediumUpLeft);
            _tubePrefabs.Add(TubeTypes.TurnMediumDownRight, turnMediumDownRight);
            _tubePrefabs.Add(TubeTypes.TurnMediumDownLeft, turnMediumDownLeft);
            _tubePrefabs.Add(TubeTypes.TurnMediumRightUp, turnMediumRightUp);
            _tubePrefabs.Add(TubeTypes.TurnMediumRightDown, turnMediumRightDown);
            _tubePrefabs.Add(TubeTypes.TurnMediumLeftUp, turnMediumLeftUp);
            _tubePrefabs.Add(TubeTypes.TurnMediumLeftDown, turnMediumLeftDown);

            _tubePrefabs.Add(TubeTypes.StraightSmallIntoHoleRight, straightSmallIntoHoleRight);
            _tubePrefabs.Add(TubeTypes.StraightSmallIntoHoleLeft, straightSmallIntoHoleLeft);
            _tubePrefabs.Add(TubeTypes.StraightSmallIntoHoleDown, straightSmallIntoHoleDown);
            _tubePrefabs.Add(TubeTypes.StraightSmallIntoHoleUp, straightSmallIntoHoleUp);

            _tubePrefabs.Add(TubeTypes.StraightMediumIntoHoleRight, straightMediumIntoHoleRight);
            _tubePrefabs.Add(TubeTypes.StraightMediumIntoHoleLeft, straightMediumIntoHoleLeft);
            _tubePrefabs.Add(TubeTypes.StraightMediumIntoHoleDown, straightMediumIntoHoleDown);
            _tubePrefabs.Add(TubeTypes.StraightMediumIntoHoleUp, straightMediumIntoHoleUp);

            _tubePrefabs.Add(TubeTypes.StraightFromHoleRight, straightFromHoleRight);
            _tubePrefabs.Add(TubeTypes.StraightFromHoleLeft, straightFromHoleLeft);
            _tubePrefabs.Add(TubeTypes.StraightFromHoleDown, straightFromHoleDown);
            _tubePrefabs.Add(TubeTypes.StraightFromHoleUp, straightFromHoleUp);

            _tubePrefabs.Add(TubeTypes.TurnFromHoleUpRight, turnFromHoleUpRight);
            _tubePrefabs.Add(TubeTypes.TurnFromHoleUpLeft, turnFromHoleUpLeft);
            _tubePrefabs.Add(TubeTypes.TurnFromHoleDownRight, turnFromHoleDownRight);
            _tubePrefabs.Add(TubeTypes.TurnFromHoleDownLeft, turnFromHoleDownLeft);

            _tubePrefabs.Add(TubeTypes.TurnFromHoleRightUp, turnFromHoleRightUp);
            _tubePrefabs.Add(TubeTypes.TurnFromHoleRightDown, turnFromHoleRightDown);
            _tubePrefabs.Add(TubeTypes.TurnFromHoleLeftUp, turnFromHoleLeftUp);
            _tubePrefabs.Add(TubeTypes.TurnFromHoleLeftDown, turnFromHoleLeftDown);
        }

        private void PopulateTubePoolsDictionary()
        {
            // Iterates every TubeTypes value, not the registered prefabs. An enum value with no
            // Add line in PopulatePrefabsDictionary makes the lookup below throw
            // KeyNotFoundException, so a new tube type needs both a public field and an Add line.
            var tubeTypes = (TubeTypes[]) (System.Enum.GetValues(typeof (TubeTypes)));

            foreach (var type in tubeTypes)
            {
                var prefab = _tubePrefabs[type];
                _tubePools.Add(type,new PrefabPool(prefab, _storage, _poolGrowth, _smallPoolSize));
            }
        }

        public Transform ObtainTube(TubeTypes type, Vector3 position)
        {
            // Throws KeyNotFoundException for a type with no pool; the position is handed to the
            // pool unchanged.
            return _tubePools[type].ObtainPrefab(position);
        }

        public void RecycleTube(Transform tube)
        {
            // The TubeApplied type decides which pool takes the tube back, so it must equal the
            // type the tube was obtained with. A transform without TubeApplied makes GetComponent
            // return null and this line throw NullReferenceException.
            var type = tube.GetComponent<TubeApplied>().type;
            _tubePools[type].RecyclePrefab(tube);
        }

        public void RecycleAllTubes()
        {
            // Straights are recycled before turns. Each element goes through the singleton
            // Instance rather than this, and is returned by its TubeApplied type like any single
            // recycle.
            var straights = FindUtils.FindAllStraightTubes();
            var turns = FindUtils.FindAllTurnTubes();

            foreach (var tube in straights)
            {
                Instance.RecycleTube(tube.transform);
            }

            foreach (var tube in turns)
            {
                Instance.RecycleTube(tube.transform);
            }
        }
    }
}
