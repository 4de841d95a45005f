/*
 * Maps move directions to tube types and hands out positioned tube instances drawn from TubesPool.
 * Init fills five tables keyed by a single MoveDirections value and three keyed by
 * TwoDirectionDicKey pairs, all three built with one shared comparer. Each public method picks one
 * table, by whether the two directions match or by the previous element's tag, looks up the
 * TubeTypes value and passes it with the position to TubesPool.Instance.ObtainTube. The tables are
 * only created in Init, so it must run before any public method. A key that was never added throws
 * KeyNotFoundException instead of returning null.
 */
using Com.Cyvotix.FlipTheBoard.Storage;

namespace Com.Cyvotix.FlipTheBoard.Moves
{
	using System.Collections.Generic;
	using Framework;
	using UnityEngine;

	/// <summary>
	/// This script belongs to Managers game object and is a container for all tubes.
	/// </summary>
	public class TubeStorage : MonoSingleton<TubeStorage>
	{
		// Dictionary Two-optional-parameter comparer :)
		private TwoDirectionDicKeyComparer _twoDirectionKeyComparer;

		// straight tubes
		private IDictionary<MoveDirections, TubeTypes> _bigStraightTubes;
		private IDictionary<MoveDirections, TubeTypes> _mediumStraightTubes;

		//	connectors (from big to medium, from medium to small)
		private IDictionary<MoveDirections, TubeTypes> _smallIntoHoleTubes;

		private IDictionary<MoveDirections, TubeTypes> _mediumIntoHoleTubes;
		private IDictionary<MoveDirections, TubeTypes> _mediumFromHoleTubes;

		// turn tubes
		private IDictionary<TwoDirectionDicKey, TubeTypes> _mediumTurns;

		private IDictionary<TwoDirectionDicKey, TubeTypes> _smallTurns;
		private IDictionary<TwoDirectionDicKey, TubeTypes> _fromHoleTurns;

		public override void Init()
		{
			// Created first because InitMediumTurns, InitSmallTurns and InitFromHoleTurns pass it
			// to their dictionaries; moving this line below them would build those tables with a
			// null comparer.
			_twoDirectionKeyComparer = new TwoDirectionDicKeyComparer();

			// Each Init call assigns a fresh dictionary, so running Init again replaces the tables
			// rather than re-adding keys, which Add would reject with ArgumentException.
			InitBigTubesDic();
			InitMediumTubesDic();

			InitSmallIntoHoleDic();
			InitMediumIntoHoleDic();
			InitMediumFromHoleDic();

			InitMediumTurns();
			InitSmallTurns();
			InitFromHoleTurns();

			Debug.Log("ConnectionStorage() inited");
		}

		// straight tubes
		private void InitBigTubesDic()
		{
			// Keyed by the direction of travel, with ToRight, ToLeft, Up and Down all added. The
			// other single-direction tables below use the same layout.
			_bigStraightTubes = new Dictionary<MoveDirections, TubeTypes>();
			_bigStraightTubes.Add(MoveDirections.ToRight, TubeTypes.StraightBigToRight);
			_bigStraightTubes.Add(MoveDirections.ToLeft, TubeTypes.StraightBigToLeft);
			_bigStraightTubes.Add(MoveDirections.Up, TubeTypes.StraightBigUp);
			_bigStraightTubes.Add(MoveDirections.Down, TubeTypes.StraightBigDown);
		}

		private void InitMediumTubesDic()
		{
			_mediumStraightTubes = new Dictionary<MoveDirections, TubeTypes>();
			_mediumStraightTubes.Add(MoveDirections.ToRight, TubeTypes.StraightMediumToRight);
			_mediumStraightTubes.Add(MoveDirections.ToLeft, TubeTypes.StraightMediumToLeft);
			_mediumStraightTubes.Add(MoveDirections.Up, TubeTypes.StraightMediumUp);
			_mediumStraightTubes.Add(MoveDirections.Down, TubeTypes.StraightMediumDown);
		}

		// connectors (transition tubes) 
		private void InitSmallIntoHoleDic()
		{
			_smallIntoHoleTubes = new Dictionary<MoveDirections, TubeTypes>();
			_smallIntoHoleTubes.Add(MoveDirections.ToRight, TubeTypes.StraightSmallIntoHoleRight);
			_smallIntoHoleTubes.Add(MoveDirections.ToLeft, TubeTypes.StraightSmallIntoHoleLeft);
			_smallIntoHoleTubes.Add(MoveDirections.Up, TubeTypes.StraightSmallIntoHoleUp);
			_smallIntoHoleTubes.Add(MoveDirections.Down, TubeTypes.StraightSmallIntoHoleDown);
		}

		private void InitMediumIntoHoleDic()
		{
			_mediumIntoHoleTubes = new Dictionary<MoveDirections, TubeTypes>();
			_mediumIntoHoleTubes.Add(MoveDirections.ToRight, TubeTypes.StraightMediumIntoHoleRight);
			_mediumIntoHoleTubes.Add(MoveDirections.ToLeft, TubeTypes.StraightMediumIntoHoleLeft);
			_mediumIntoHoleTubes.Add(MoveDirections.Up, TubeTypes.StraightMediumIntoHoleUp);
			_mediumIntoHoleTubes.Add(MoveDirections.Down, TubeTypes.StraightMediumIntoHoleDown);
		}

		private void InitMediumFromHoleDic()
		{
			_mediumFromHoleTubes = new Dictionary<MoveDirections, TubeTypes>();
			_mediumFromHoleTubes.Add(MoveDirections.ToRight, TubeTypes.StraightFromHoleRight);
			_mediumFromHoleTubes.Add(MoveDirections.ToLeft, TubeTypes.StraightFromHoleLeft);
			_mediumFromHoleTubes.Add(MoveDirections.Up, TubeTypes.StraightFromHoleUp);
			_mediumFromHoleTubes.Add(MoveDirections.Down, TubeTypes.StraightFromHoleDown);
		}

		// turn tubes
		private void InitMediumTurns()
		{
			// Only these eight pairs are added, each joining one vertical and one horizontal
			// direction in either order; (Up, ToRight) and (ToRight, Up) are separate entries with
			// separate tube types, and lookups go through the shared comparer.
			_mediumTurns = new Dictionary<TwoDirectionDicKey, TubeTypes>(_twoDirectionKeyComparer);

			_mediumTurns.Add(new TwoDirectionDicKey(MoveDirections.Up, MoveDirections.ToRight),
				TubeTypes.TurnMediumUpRight);
			_mediumTurns.Add(new TwoDirectionDicKey(MoveDirections.Up, MoveDirections.ToLeft),
				TubeTypes.TurnMediumUpLeft);

			_mediumTurns.Add(new TwoDirectionDicKey(MoveDirections.Down, MoveDirections.ToRight),
				TubeTypes.TurnMediumDownRight);
			_mediumTurns.Add(new TwoDirectionDicKey(MoveDirections.Down, MoveDirections.ToLeft),
				TubeTypes.TurnMediumDownLeft);

			_mediumTurns.Add(new TwoDirectionDicKey(MoveDirections.ToRight, MoveDirections.Up),
				TubeTypes.TurnMediumRightUp);
			_mediumTurns.Add(new TwoDirectionDicKey(MoveDirections.ToRight, MoveDirections.Down),
				TubeTypes.TurnMediumRightDown);

			_mediumTurns.Add(new TwoDirectionDicKey(MoveDirections.ToLeft, MoveDirections.Up),
				TubeTypes.TurnMediumLeftUp);
			_mediumTurns.Add(new TwoDirectionDicKey(MoveDirections.ToLeft, MoveDirections.Down),
				TubeTypes.TurnMediumLeftDown);
		}

		private void InitSmallTurns()
		{
			// Same eight pairs as _mediumTurns mapped to the small turn types; GetTurnMovePrefab
			// chooses between the two tables.
			_smallTurns = new Dictionary<TwoDirectionDicKey, TubeTypes>(_twoDirectionKeyComparer);

			_smallTurns.Add(new TwoDirectionDicKey(MoveDirections.Up, MoveDirections.ToRight),
				TubeTypes.TurnSmallUpRight);
			_smallTurns.Add(new TwoDirectionDicKey(MoveDirections.Up, MoveDirections.ToLeft),
				TubeTypes.TurnSmallUpLeft);

			_smallTurns.Add(new TwoDirectionDicKey(MoveDirections.Down, MoveDirections.ToRight),
				TubeTypes.TurnSmallDownRight);
			_smallTurns.Add(new TwoDirectionDicKey(MoveDirections.Down, MoveDirections.ToLeft),
				TubeTypes.TurnSmallDownLeft);

			_smallTurns.Add(new TwoDirectionDicKey(MoveDirections.ToRight, MoveDirections.Up),
				TubeTypes.TurnSmallRightUp);
			_smallTurns.Add(new TwoDirectionDicKey(MoveDirections.ToRight, MoveDirections.Down),
				TubeTypes.TurnSmallRightDown);

			_smallTurns.Add(new TwoDirectionDicKey(MoveDirections.ToLeft, MoveDirections.Up),
				TubeTypes.TurnSmallLeftUp);
			_smallTurns.Add(new TwoDirectionDicKey(MoveDirections.ToLeft, MoveDirections.Down),
				TubeTypes.TurnSmallLeftDown);
		}

		private void InitFromHoleTurns()
		{
			// Same eight pairs again, read only by GetTurnFromConnectorPrefab.
			_fromHoleTurns = new Dictionary<TwoDirectionDicKey, TubeTypes>(_twoDirectionKeyComparer);

			_fromHoleTurns.Add(new TwoDirectionDicKey(MoveDirections.Up, MoveDirections.ToRight),
				TubeTypes.TurnFromHoleUpRight);
			_fromHoleTurns.Add(new TwoDirectionDicKey(MoveDirections.Up, MoveDirections.ToLeft),
				TubeTypes.TurnFromHoleUpLeft);

			_fromHoleTurns.Add(new TwoDirectionDicKey(MoveDirections.Down, MoveDirections.ToRight),
				TubeTypes.TurnFromHoleDownRight);
			_fromHoleTurns.Add(new TwoDirectionDicKey(MoveDirections.Down, MoveDirections.ToLeft),
				TubeTypes.TurnFromHoleDownLeft);

			_fromHoleTurns.Add(new TwoDirectionDicKey(MoveDirections.ToRight, MoveDirections.Up),
				TubeTypes.TurnFromHoleRightUp);
			_fromHoleTurns.Add(new TwoDirectionDicKey(MoveDirections.ToRight, MoveDirections.Down),
				TubeTypes.TurnFromHoleRightDown);

			_fromHoleTurns.Add(new TwoDirectionDicKey(MoveDirections.ToLeft, MoveDirections.Up),
				TubeTypes.TurnFromHoleLeftUp);
			_fromHoleTurns.Add(new TwoDirectionDicKey(MoveDirections.ToLeft, MoveDirections.Down),
				TubeTypes.TurnFromHoleLeftDown);
		}

		// external methods 
		public Transform GetTurnMovePrefab(TwoDirectionDicKey key, string previousElementTag, Vector3 position)
		{
			// An exact, case-sensitive match, so a null or any other tag falls through to the
			// medium table. For example, key (Up, ToRight) gives TurnSmallUpRight after "TurnTube"
			// and TurnMediumUpRight otherwise.
			if (previousElementTag == "TurnTube")
			{
				// plant a straight from turn tube to a straight
				return Storage.TubesPool.Instance.ObtainTube(_smallTurns[key], position);
			}

			// normal turn, plant a regular turn to a straight
			return Storage.TubesPool.Instance.ObtainTube(_mediumTurns[key], position);
		}

		public Transform GetStraightMovePrefabForLastElement(TwoDirectionDicKey directions, Vector3 position)
		{
			Transform tube;
			// The comparison picks the size and only SecondDirection picks the orientation. For
			// example, (Up, Up) gives StraightBigUp, while (ToLeft, Up) gives StraightMediumUp.
			if (directions.FirstDirection == directions.SecondDirection)
			{
				tube = Storage.TubesPool.Instance.ObtainTube(_bigStraightTubes[directions.SecondDirection], position);
			}
			else
			{
				tube = Storage.TubesPool.Instance.ObtainTube(_mediumStraightTubes[directions.SecondDirection], position);
			}
			return tube;
		}

		public Transform GetIntoConnectorPrefab(TwoDirectionDicKey directions, Vector3 position)
		{
			
			Framework.Logger.D("GetIntoConnectorPrefab() dir: first - " + directions.FirstDirection + ", second: " + directions.SecondDirection);
			
			Transform tube;
			// Matching directions give the medium into-hole connector and differing ones the small
			// connector, both oriented by SecondDirection. For example, (Down, Down) gives
			// StraightMediumIntoHoleDown and (ToRight, Down) gives StraightSmallIntoHoleDown. The
			// Logger.D calls only trace which branch ran.
			if (directions.FirstDirection == directions.SecondDirection)
			{
				Framework.Logger.D("GetIntoConnectorPrefab() MEDIUM");
				
				tube = Storage.TubesPool.Instance.ObtainTube(_mediumIntoHoleTubes[directions.SecondDirection], position);
			}
			else
			{
				Framework.Logger.D("GetIntoConnectorPrefab() SMALL");
				tube = Storage.TubesPool.Instance.ObtainTube(_smallIntoHoleTubes[directions.SecondDirection], position);
			}
			return tube;
		}

		public Transform GetFromConnectorPrefab(TwoDirectionDicKey directions, Vector3 position)
		{
			// FirstDirection is ignored, so (Up, ToLeft) and (ToLeft, ToLeft) both give
			// StraightFromHoleLeft.
			return Storage.TubesPool.Instance.ObtainTube(_mediumFromHoleTubes[directions.SecondDirection], position);
		}

		public Transform GetStraightMovePrefabToUpdateElement(MoveDirections direction, string previousElementTag,
			Vector3 position)
		{
			// As in GetTurnMovePrefab, the "TurnTube" tag selects the smaller of two sizes, medium
			// here and big for any other or null tag. For example, Down gives StraightMediumDown
			// after "TurnTube" and StraightBigDown otherwise.
			if (previousElementTag == "TurnTube")
			{
				// normal turn. Plant a middle straight
				return Storage.TubesPool.Instance.ObtainTube(_mediumStraightTubes[direction], position);
			}

			// plant a big straight (comming out from turn-tube into a straight)
			return Storage.TubesPool.Instance.ObtainTube(_bigStraightTubes[direction], position);
		}

		public Transform GetTurnFromConnectorPrefab(TwoDirectionDicKey directions, Vector3 position)
		{
			// Unlike the other getters, the whole key is used, so both directions matter and
			// equality comes from the comparer given to _fromHoleTurns.
			return Storage.TubesPool.Instance.ObtainTube(_fromHoleTurns[directions], position);
		}
	}
}
