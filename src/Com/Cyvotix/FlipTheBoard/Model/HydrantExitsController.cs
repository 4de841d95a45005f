/*
 * Turns a hydrant's exit objects on or off. Each configured HydrantExit pairs a move direction
 * with a game object, and UpdateExits activates that object when its direction is marked open.
 */
using System;
using System.Collections.Generic;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Moves;
using UnityEngine;

[Serializable]
public class HydrantExit
{
	public String name;
	public MoveDirections direction;
	public GameObject exitGO;
}

namespace Com.Cyvotix.FlipTheBoard.Model {
	public class HydrantExitsController : MonoBehaviour {

		public List<HydrantExit> exits;
	
		public void UpdateExits(Dictionary<MoveDirections, bool> exitStatuses)
        {
            foreach (var exit in exits)
            {
                // Every configured direction needs a key in the dictionary, or the indexer throws
                // KeyNotFoundException.
                exit.exitGO.SetActive(exitStatuses[exit.direction]);
            }
        }
	}
}
