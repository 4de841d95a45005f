/*
 * Each time the component is enabled, it refreshes the level-pack screen from stored star counts.
 * It sets the Lab pack button's locked or unlocked look against the unlock threshold, then writes
 * collected-star totals into the City, Factory and Laboratory labels.
 */
using Com.Cyvotix.FlipTheBoard;
using Com.Cyvotix.FlipTheBoard.GameManagmentInterfaces;
using Com.Cyvotix.FlipTheBoard.PersistantStorage;
using Com.Cyvotix.FlipTheBoard.UI;
using UnityEngine;

public class LevelPackManager : MonoBehaviour {
    private const int TotalNumberOfStarsInPack = 192;
    private const string Star = "*";
    private const string OfWord = " of ";

    public ButtonToSpecificLevelPack labButton;
    public UILabel labelCollectedStarsCity;
    public UILabel labelCollectedStarsFactory;
    public UILabel labelCollectedStarsLab;

    void OnEnable() {
        UnlockLabIfEnoughStarsCollected();
        UpdateCollectedStars();
    }

    public void UpdateCollectedStars() {
        // Every pack is shown against the same 192 total, so 57 stored stars reads "*57 of 192".
        labelCollectedStarsCity.text = Star + PlayerPrefsStorage.GetNumberCollectedStarsForPack("City") + OfWord + TotalNumberOfStarsInPack;
        labelCollectedStarsFactory.text = Star + PlayerPrefsStorage.GetNumberCollectedStarsForPack("Factory") + OfWord + TotalNumberOfStarsInPack;
        labelCollectedStarsLab.text = Star + PlayerPrefsStorage.GetNumberCollectedStarsForPack("Laboratory") + OfWord + TotalNumberOfStarsInPack;
    }

    private void UnlockLabIfEnoughStarsCollected() {
        int starsCollected = PlayerPrefsStorage.GetTotalStarsCollectedToUnlockLab();
        int starsNeededToUnlock = UnlockLevelUtils.NumberOfStarsToUnlockLabPack;
        // The subtraction runs before the string concatenation, so needing 60 with 45 collected
        // gives "15*left to unlock"; this text is set whether or not the pack unlocks.
        labButton.levelPackAdditionalInfo.text = starsNeededToUnlock - starsCollected + "*left to unlock";
        if (starsCollected >= starsNeededToUnlock) {
            labButton.DisplayAsUnlocked();
        }
        else {
            labButton.DisplayAsLocked();
        }
    }
}
