/*
 * Renders one level tile from a completion status. Locked tiles lose their collider and show a
 * lock with a grey number. Other tiles show a blue number and a mix of grey and gold star sprites,
 * plus a super sprite for Perfect. Sprites are only ever activated here, never deactivated, so the
 * result depends on their state before the call.
 */
using Com.Cyvotix.FlipTheBoard.Model;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class DisplayAchievementController : MonoBehaviour {
        public UISprite
            locked,
            greyStar1,
            greyStar2,
            greyStar3,
            goldStar1,
            goldStar2,
            goldStar3,
            superAchievement;

        public UILabel greyLabel, blueLabel;

        /// <summary>
        /// Must be set before DisplayAchievement, since both label paths print it.
        /// </summary>
        public int LevelNumberDisplayed {
            get;
            set;
        }

        public void DisplayAchievement(AchievementUtils.LevelCompletionStatus status) {
            if (status == AchievementUtils.LevelCompletionStatus.Locked) {
                DisplayLockedLevel();
            } else {
                DisplayUnlockedLevel(status);
            }
        }

        private void DisplayLockedLevel() {
            collider.enabled = false;
            locked.gameObject.SetActive(true);
            greyLabel.gameObject.SetActive(true);

            // Concatenating with string.Empty turns the int into text, so level 7 shows as "7".
            greyLabel.text = string.Empty + LevelNumberDisplayed;
        }

        private void DisplayUnlockedLevel(AchievementUtils.LevelCompletionStatus status) {

            blueLabel.gameObject.SetActive(true);
            // Alpha is reset first, so only the Unlocked case, which clears it again, ends with
            // invisible grey stars.
            MakeGreyStarsVisible();

            blueLabel.text = string.Empty + LevelNumberDisplayed;

            // Example: TwoStars on level 7 shows a blue "7" with gold stars 1 and 2 and grey star
            // 3; Perfect shows all three gold stars plus the super sprite.
            switch (status) {
                    
                case AchievementUtils.LevelCompletionStatus.Unlocked:
                    
                    // Unlocked but not yet completed: the grey stars are active yet fully
                    // transparent.
                    DisplayAllGreyStars();
                    MakeGreyStarsTransparent();
                    break;
                
                case AchievementUtils.LevelCompletionStatus.NoStars:
                    DisplayAllGreyStars();
                    break;
                
                case AchievementUtils.LevelCompletionStatus.OneStar:
                    DisplayOneStar();
                    break;
                
                case AchievementUtils.LevelCompletionStatus.TwoStars:
                    DisplayTwoStars();
                    break;
                
                case AchievementUtils.LevelCompletionStatus.AllStars:
                    DisplayAllGoldStars();
                    break;
                
                case AchievementUtils.LevelCompletionStatus.Perfect:
                    DisplayAllGoldStars();
                    DisplaySuperAchievement();
                    break;
            }
        }

        private void DisplayAllGreyStars() {
            greyStar1.gameObject.SetActive(true);
            greyStar2.gameObject.SetActive(true);
            greyStar3.gameObject.SetActive(true);
        }

        private void MakeGreyStarsTransparent() {
            greyStar1.alpha = 0;
            greyStar2.alpha = 0;
            greyStar3.alpha = 0;
        }

        private void MakeGreyStarsVisible()
        {
            greyStar1.alpha = 1;
            greyStar2.alpha = 1;
            greyStar3.alpha = 1;
        }
        
        private void DisplayAllGoldStars() {
            goldStar1.gameObject.SetActive(true);
            goldStar2.gameObject.SetActive(true);
            goldStar3.gameObject.SetActive(true);
        }

        /// <summary>
        /// Each partial rating puts grey stars in the slots not taken by gold ones, so all three
        /// slots get a sprite.
        /// </summary>
        private void DisplayOneStar() {
            goldStar1.gameObject.SetActive(true);
            greyStar2.gameObject.SetActive(true);
            greyStar3.gameObject.SetActive(true);
        }

        private void DisplayTwoStars() {
            goldStar1.gameObject.SetActive(true);
            goldStar2.gameObject.SetActive(true);
            greyStar3.gameObject.SetActive(true);
        }

        private void DisplaySuperAchievement() {
            superAchievement.gameObject.SetActive(true);
        }
    }
}
