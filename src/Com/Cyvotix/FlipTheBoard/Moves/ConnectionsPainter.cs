/*
 * Draws and recolors the tube pieces that link consecutive elements of the move being built. Each
 * new step first gets an incoming tube on the element being added. The tube on the previous last
 * element is then recycled to TubesPool and replaced by a straight or turn piece that fits both
 * the step into it and the step out of it. Every piece is painted with CurrentMoveColor, which
 * Start and Reset set to NoColor.
 */
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.Storage;
using Com.Cyvotix.FlipTheBoard.Utilities;
using Com.Cyvotix.Framework;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Moves
{
	public class ConnectionsPainter : MonoBehaviour
	{
		private Transform _boardParent;
		/// <summary>
		/// Fixed depth for new tubes: only x and y come from the element, so every tube sits at
		/// this z whatever the element's z.
		/// </summary>
		private readonly float _offsetAxisZ = 0.25f;

		/// <summary>
		/// Set from outside before steps are painted; colors both the tubes and the material of
		/// each newly added element.
		/// </summary>
		public BubbleColors CurrentMoveColor { get; set; }
		
		
		private void Start() 
		{
			Debug.Log("MovePainter: Start()");
			CurrentMoveColor = BubbleColors.NoColor;
			_boardParent = FindUtils.FindBoard();
		}


		public void Reset()
        {
			CurrentMoveColor = BubbleColors.NoColor;
		}

		/// <summary>
		/// nextElement must not yet be in currentMove, because both helpers treat
		/// GetLastAppliedElement as the element the step leaves from. An empty move throws
		/// InvalidOperationException. The old tube is rebuilt only when the move has at least two
		/// elements and its last one is not a hole.
		/// </summary>
		public void UpdateMoveConnections(MoveSequence currentMove, BoardElementApplied nextElement)
        {
			CreateNewNextConnection(currentMove, nextElement);

			BoardElementApplied lastElement = currentMove.GetLastAppliedElement();
			if (currentMove.Size() > 1 && !lastElement.IsHole())
            {
				UpdatePreviousConnection(currentMove, nextElement);
			}
		}

		//create and init Incoming Tube for NEXT element
		private void CreateNewNextConnection(MoveSequence currentMove, BoardElementApplied nextElement)
        {
			TwoDirectionDicKey directions = TubeUtils.GetMoveDirections(currentMove, nextElement);
            Transform elementTransform = nextElement.transform;
            Vector3 elementPosition = new Vector3(elementTransform.position.x, elementTransform.position.y, _offsetAxisZ);

            Transform tube;
            // A hole at either end of the step picks the piece: a step into a hole, a step out of
            // a hole, otherwise a straight piece.
            if (nextElement.IsHole())
            {
                tube = MonoSingleton<TubeStorage>.Instance.GetIntoConnectorPrefab(directions, elementPosition);
            }
            else if (currentMove.GetLastAppliedElement().IsHole())
            {
                tube = MonoSingleton<TubeStorage>.Instance.GetFromConnectorPrefab(directions, elementPosition);
            }
            else
            {
                tube = MonoSingleton<TubeStorage>.Instance.GetStraightMovePrefabForLastElement(directions, elementPosition);
            }
            TubeUtils.UpdateConnectionColor(tube, CurrentMoveColor);
			GeneralUtils.UpdateElementMaterial(nextElement, CurrentMoveColor);
			// Stored so UpdatePreviousConnection can find and replace this tube once another step
			// follows.
			nextElement.IncomingTube = tube;
        }

		//destroy previous and create new Incoming Tube for last applied element
		private void UpdatePreviousConnection(MoveSequence currentMove, BoardElementApplied nextElement)
        {
			Debug.Log("UpdatePreviousConnection()");
			TwoDirectionDicKey directions = TubeUtils.GetMoveDirections(currentMove, nextElement);
			MoveDirections firstDirection = directions.FirstDirection;
            MoveDirections secondDirection = directions.SecondDirection;

            // Relies on the last element having been given a tube when it was added; its position
            // is read before the tube goes back to the pool.
            Transform previousConnection = currentMove.GetLastAppliedElement().IncomingTube;
			Vector3 position = previousConnection.position;
			MonoSingleton<TubesPool>.Instance.RecycleTube(previousConnection);

			Transform newConnection;
			string elementTag = TubeUtils.GetConnectionElementTag(currentMove.GetBeforeLastAppliedElement());
			if (currentMove.GetBeforeLastAppliedElement().IsHole())
            {
				// Example when the before-last element is a hole: ToRight then ToRight gives a
				// straight out-of-hole piece, ToRight then Down a turn piece.
				if (firstDirection == secondDirection)
                {
					newConnection = MonoSingleton<TubeStorage>.Instance.GetFromConnectorPrefab(directions, position);
				}
				else
                {
					//create Turn Tube
					newConnection = MonoSingleton<TubeStorage>.Instance.GetTurnFromConnectorPrefab(directions, position);
				}
			}
			else if (firstDirection != secondDirection)
            {
                //create Turn Tube
                newConnection = MonoSingleton<TubeStorage>.Instance.GetTurnMovePrefab(directions, elementTag, position);
            }
			else
            {
				// Equal directions need only the outgoing one; the tag of the before-last
				// element's tube also steers the prefab choice.
				newConnection = MonoSingleton<TubeStorage>.Instance.GetStraightMovePrefabToUpdateElement(directions.SecondDirection, elementTag, position);
            }
            TubeUtils.UpdateConnectionColor(newConnection, CurrentMoveColor);
            newConnection.parent = _boardParent;
			currentMove.GetLastAppliedElement().IncomingTube = newConnection;
        }


        private Transform CreateAndInitConnection(Transform connectionPrefab, Vector3 position, Quaternion rotation)
        {
            var connection = Instantiate(connectionPrefab, position, rotation) as Transform;
            TubeUtils.UpdateConnectionColor(connection, CurrentMoveColor);
            connection.parent = _boardParent;
            return connection;
        }
    }
}
