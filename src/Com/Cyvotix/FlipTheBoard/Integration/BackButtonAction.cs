/*
 * On Android, a release of the back key clicks the first navigation button the UI camera's
 * hierarchy currently holds. The buttons are checked in a fixed order: main menu, level packs
 * list, pack grid, then reload level.
 */
using Com.Cyvotix.FlipTheBoard.UI;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Com.Cyvotix.FlipTheBoard.Integration
{
	[Serializable]
	public class BackButtonAction : MonoBehaviour
	{
		private void Update()
		{
			if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape)) {
				List<IButtonOnClick> listOfButtons = new List<IButtonOnClick>();
				// GetComponentInChildren skips inactive objects by default, so only buttons shown
				// on the current screen are found.
				listOfButtons.Add(UICamera.mainCamera.GetComponentInChildren<ButtonToMainMenu>());
				listOfButtons.Add(UICamera.mainCamera.GetComponentInChildren<ButtonToLevelPacksListFromGrid>());
				listOfButtons.Add(UICamera.mainCamera.GetComponentInChildren<ButtonBackToCurrentLevelPackGrid>());
				listOfButtons.Add(UICamera.mainCamera.GetComponentInChildren<ButtonReloadCurrentLevel>());

				foreach (var button in listOfButtons) {
					if (button != null) {
						button.OnClick();
						// Only the first match is clicked, so the list order sets which action
						// wins.
						break;
					}
				}
			}
		}
	}
}
