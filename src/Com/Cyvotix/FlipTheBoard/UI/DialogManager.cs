/*
 * Creates every dialog as a child of this object and uses that child count as its one rule for
 * overlap: warning, unlock, reset and story dialogs are skipped while any child exists, while
 * tutorial and Android reset dialogs first destroy all children. Init must run before any Show
 * call, since it loads the phrase texts and the pack-name maps that ShowStoryPackBegan and
 * ShowStoryPackFinished dispatch through. Story dialogs disable game input, which
 * StoryTellerDialogController turns back on when closed. On iOS the reset confirmation is a native
 * dialog whose answer comes back through OnResetProgressDialogClosed.
 */
using Com.Cyvotix.Framework;
using Com.Cyvotix.FlipTheBoard.InputHandlers;
using Com.Cyvotix.FlipTheBoard.Managers;
using UnityEngine;
using System.Collections.Generic;

namespace Com.Cyvotix.FlipTheBoard.UI
{
	public class DialogManager : MonoSingleton<DialogManager>
	{
		public GameObject dismissableDialogPrefab;
		public GameObject storyTellerDialogPrefabBig;
		public GameObject storyTellerDialogPrefabSmall;
		public GameObject tutorialDialogPrefab;
		public GameObject confirmResetProgressAndroidPrefab;

		private PhrasesStorage _phrases;

		private readonly Vector3 TopPosition = new Vector3(0, 550, 0);         // NGUIUnit - 1/64; PanelWdith - 1080; ScreenHeigh 1920
		private readonly Vector3 CenterPosition = new Vector3(0, -260, 0);
		private readonly Vector3 BottomPosition = new Vector3(0, -830, 0);
		private readonly Vector3 TutorialCenterPosition = new Vector3(0, -75, 0);

		private delegate void ShowStoryBeginFunction();
		/// <summary>
		/// Keyed by exact pack name; both maps hold City, Factory and Laboratory.
		/// </summary>
		private IDictionary<string, ShowStoryBeginFunction> _beginPackFunctions;
		private IDictionary<string, ShowStoryBeginFunction> _endPackFunctions;

		public override void Init()
		{
			_phrases = PhrasesStorage.Instance;
			InitStoryFunctions();
		}

		private void InitStoryFunctions()
		{
			_beginPackFunctions = new Dictionary<string, ShowStoryBeginFunction>();

			_beginPackFunctions["City"] = ShowCityBegin;
			_beginPackFunctions["Factory"] = ShowFactoryBegin;
			_beginPackFunctions["Laboratory"] = ShowLabBegin;

			_endPackFunctions = new Dictionary<string, ShowStoryBeginFunction>();

			_endPackFunctions["City"] = ShowCityEnd;
			_endPackFunctions["Factory"] = ShowFactoryEnd;
			_endPackFunctions["Laboratory"] = ShowLabEnd;
		}

		public void DestroyAllDialogs()
		{
			CommonUtils.DestroyAllChildren(gameObject.transform);
			InputValidator.Instance.EnableGameInput();
		}

		// ------------------------------- GENERAL --------------------------
		public void ShowNotAllTilesOccupied()
		{
			if (IsCurrentlyShowingDialog()) return;
			
			GameObject dialog = CreateDismissableDialog(BottomPosition,
				_phrases.GetUnhappyShout(), _phrases.notAllTilesOccupiedText);
			dialog.GetComponent<DismissDialogController>().ShowSadBob();
		}

		public void ShowUnlockLabPack()
		{
			if (IsCurrentlyShowingDialog()) return;

			GameObject dialog = CreateDismissableDialog(BottomPosition,
				_phrases.unlockLabPackTitle, _phrases.unlockLabPackText);
			dialog.GetComponent<DismissDialogController>().ShowHappyBob();
		}

		public void ShowResetProgressConfirmation()
		{
			if (IsCurrentlyShowingDialog()) return;

			// iPhone gets the native dialog; every other platform gets the prefab dialog.
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				ShowNativeIOSResetProgressConfirmation();
			}
			else
			{
				CreateResetProgressConfirmationDialog();
			}
		}

		// ------------------------------- NATIVE --------------------------
		private void ShowNativeIOSResetProgressConfirmation()
		{
			IOSDialog dialog = IOSDialog.Create(_phrases.resetProgressTitle, _phrases.resetProgressText);
			// The handler removes itself when called, so each native dialog is answered once.
			dialog.addEventListener("complete", OnResetProgressDialogClosed);
		}

		// ------------------------------- STORY --------------------------
		public void ShowStoryPackBegan(string packName)
		{
			// A name not in the map throws KeyNotFoundException.
			_beginPackFunctions[packName]();
		}

		public void ShowStoryPackFinished(string packName)
		{
			_endPackFunctions[packName]();
		}

		private void ShowCityBegin()
		{
			UIManager.Instance.ShowTutorialBackground();
			// Only City's start story also shows the tutorial background.
			CreateStoryDialog("City", _phrases.startCityStory, true);
		}

		private void ShowCityEnd()
		{
			CreateStoryDialog("City", _phrases.endCityStory, false);
		}

		private void ShowFactoryBegin()
		{
			CreateStoryDialog("Factory", _phrases.startFactoryStory, true);
		}

		private void ShowFactoryEnd()
		{
			CreateStoryDialog("Factory", _phrases.endFactoryStory, false);
		}

		private void ShowLabBegin()
		{
			CreateStoryDialog("Laboratory", _phrases.startLabStory, true);
		}

		private void ShowLabEnd()
		{
			CreateStoryDialog("Laboratory", _phrases.endLabStory, false);
		}

		// ------------------------------- TUTORIAL --------------------------
		public void ShowTutorialStep1()
		{
			// Each step destroys the dialog before it; step 1 sits at the bottom, steps 2 to 4
			// nearer the centre.
			CreateTutorialDialog(BottomPosition, _phrases.tutStepNames[0], _phrases.tutStepDescriptions[0]);
		}
		public void ShowTutorialStep2()
		{
			CreateTutorialDialog(TutorialCenterPosition, _phrases.tutStepNames[1], _phrases.tutStepDescriptions[1]);
		}
		public void ShowTutorialStep3()
		{
			CreateTutorialDialog(TutorialCenterPosition, _phrases.tutStepNames[2], _phrases.tutStepDescriptions[2]);
		}
		public void ShowTutorialStep4()
		{
			CreateTutorialDialog(TutorialCenterPosition, _phrases.tutStepNames[3], _phrases.tutStepDescriptions[3]);
		}

		// ========================================== CREATORS ====================================
		/** CREATE Dialog
		 * Creates a dialog and attaches it to container
		 * Returns created object back
		 */
		private GameObject CreateDismissableDialog(Vector3 position, string title, string description)
		{
			// Create
			GameObject dialog = NGUITools.AddChild(gameObject, dismissableDialogPrefab);
			// Set position
			dialog.transform.localPosition = position;

			// Set Texts
			DismissDialogController controller = dialog.GetComponent<DismissDialogController>();
			controller.title.text = title;
			controller.description.text = description;

			return dialog;
		}

		private void CreateStoryDialog(string title, string description, bool isBig)
		{
			// Returns before input is disabled, so a skipped story leaves input as it was.
			if (IsCurrentlyShowingDialog()) return;

			// Disable field
			InputValidator.Instance.DisableGameInput();

			Debug.Log("IsBig?? " + isBig);

			// Create
			GameObject prefab = isBig ? storyTellerDialogPrefabBig : storyTellerDialogPrefabSmall;
			GameObject dialog = NGUITools.AddChild(gameObject, prefab);
			// Set position
			dialog.transform.localPosition = CenterPosition;
			// Set texts
			StoryTellerDialogController controller = dialog.GetComponent<StoryTellerDialogController>();
			controller.titleLabel.text = title;
			controller.textLabel.text = description;

			Debug.Log("size : " + CustomNGUITools.CalculateLabelSize(dialog.GetComponent<StoryTellerDialogController>().textLabel));
		}

		private GameObject CreateTutorialDialog(Vector3 position, string title, string description)
		{
			// Clears any open dialog so this one is the only child.
			DestroyAllDialogs();

			// Create
			GameObject dialog = NGUITools.AddChild(gameObject, tutorialDialogPrefab);
			// Set position
			dialog.transform.localPosition = position;
			// Set texts
			dialog.GetComponent<SimpleDialogController>().title.text = title;
			dialog.GetComponent<SimpleDialogController>().descripton.text = description;

			return dialog;
		}

		private GameObject CreateResetProgressConfirmationDialog()
		{
			DestroyAllDialogs();

			// Create
			GameObject dialog = NGUITools.AddChild(gameObject, confirmResetProgressAndroidPrefab);
			// Set position
			dialog.transform.localPosition = CenterPosition;
			// Set texts
			dialog.GetComponent<SimpleDialogController>().title.text = PhrasesStorage.Instance.resetProgressTitle;
			dialog.GetComponent<SimpleDialogController>().descripton.text = PhrasesStorage.Instance.resetProgressText;

			return dialog;
		}

		private void OnResetProgressDialogClosed(CEvent e)
		{
			(e.dispatcher as IOSDialog).removeEventListener("complete", OnResetProgressDialogClosed);
			// Any result other than YES or NO is ignored.
			switch ((IOSDialogResult)e.data)
			{
				case IOSDialogResult.YES:
					// YES wipes all saved progress through a new ProgressStorageManager.
					new PersistantStorage.ProgressStorageManager().ResetOverallProgress();
					break;
				case IOSDialogResult.NO:
					Debug.Log("NO");
					break;
			}
		}

		private bool IsCurrentlyShowingDialog()
		{
			// Any child counts as a showing dialog, whatever its kind.
			return gameObject.transform.childCount != 0;
		}
	}
}
