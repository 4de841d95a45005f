/*
 * Works out which of a hydrant's four exits are open and shows them. It builds one validator per
 * direction over the same front and rear dictionaries, asks each one about the hydrant, and passes
 * the four results to the HydrantExitsController on the hydrant's game object. The validators
 * capture the board size when the switcher is constructed, so they reflect the level loaded at
 * that moment.
 */
using System;
using System.Collections.Generic;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.Moves;

namespace Com.Cyvotix.FlipTheBoard.Model {
    public class HydrantExitsSwitcher
	{
		private readonly Dictionary<int, BoardElementApplied> _frontElements;
		private readonly Dictionary<int, BoardElementApplied> _rearElements;

		private AbstractExitValidator _upValidator;
		private AbstractExitValidator _downValidator;
		private AbstractExitValidator _rightValidator;
		private AbstractExitValidator _leftValidator;

		public HydrantExitsSwitcher(Dictionary<int, BoardElementApplied> frontElements, Dictionary<int, BoardElementApplied> rearElements)
		{
			_frontElements = frontElements;
			_rearElements = rearElements;
			InitValidators();
		}

		private void InitValidators()
		{
			_upValidator = new UpExitValidator(_frontElements, _rearElements);
			_downValidator = new DownExitValidator(_frontElements, _rearElements);
			_rightValidator = new RightExitValidator(_frontElements, _rearElements);
			_leftValidator = new LeftExitValidator(_frontElements, _rearElements);
		}

		public void UpdateHydrantExits(BoardElementApplied hydrant)
		{
		    // Only hydrants have exits; any other element throws InvalidOperationException before
		    // any validator runs.
		    if (!hydrant.IsHydrant())
		    {
                throw new InvalidOperationException("ELement is not hydrant");
		    }
            // The hydrant must carry a HydrantExitsController.
            HydrantExitsController controller = hydrant.gameObject.GetComponent<HydrantExitsController>();
            Dictionary<MoveDirections, bool> exitStatuses = new Dictionary<MoveDirections, bool>();
            exitStatuses.Add(MoveDirections.Up, _upValidator.IsDirectionValid(hydrant));
            exitStatuses.Add(MoveDirections.Down, _downValidator.IsDirectionValid(hydrant));
            exitStatuses.Add(MoveDirections.ToLeft, _leftValidator.IsDirectionValid(hydrant));
		    exitStatuses.Add(MoveDirections.ToRight, _rightValidator.IsDirectionValid(hydrant));

		    controller.UpdateExits(exitStatuses);
		}
	}
}
