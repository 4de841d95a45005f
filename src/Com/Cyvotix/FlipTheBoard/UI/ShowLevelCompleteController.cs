/*
 * Animates the level-complete rewards. DisplayAchievement first destroys the items from the
 * previous display, then starts a coroutine that sets and animates the praise text. The coroutine
 * then adds one prefab per earned item, each after a delay, under its own parent slot.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.Framework;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class ShowLevelCompleteController : MonoBehaviour
    {
        public List<GameObject> achievementItemParents;
        public GameObject achievementStar;
        public GameObject achievementSuper;
        public PraiseLabelController praiseLabel;
        public float animationSpeed = 0.3f;

        /// <summary>
        /// The fourth item, index 3, uses the super prefab instead of a star.
        /// </summary>
        private const int SuperAchIndex = 3;

        public void DisplayAchievement(AchievementUtils.LevelCompletionStatus status)
        {
            DestroyPreviousItems();
            DisplayCompletionStatus(status);
        }

        private void DestroyPreviousItems()
        {
            // Old items are found by their Animation component, so any object in this hierarchy
            // that carries one is destroyed.
            var oldAchievements = gameObject.transform.GetComponentsInChildren<Animation>();
            
            foreach (Animation oldAchievement in oldAchievements)
            {
                Destroy(oldAchievement.gameObject);
            }
        }

        private void DisplayCompletionStatus(AchievementUtils.LevelCompletionStatus status)
        {
            StartCoroutine(AnimateAchievements(status));
        }

        private IEnumerator AnimateAchievements(AchievementUtils.LevelCompletionStatus status)
        {
            ShowPraiseText(status);

            var achievementsCount = AchievementUtils.GetAchievementItemCount(status);

            // Example: a count of 4 with animationSpeed 0.3 adds stars at 0.3, 0.6 and 0.9 seconds
            // and the super item at 1.2 seconds; achievementItemParents needs at least that many
            // entries.
            for (var i = 0; i < achievementsCount; i++)
            {
                yield return new WaitForSeconds(animationSpeed);

                var achievement = i == SuperAchIndex ? achievementSuper : achievementStar;

                achievement = NGUITools.AddChild(achievementItemParents[i], achievement);

                achievement.GetComponent<Animation>().Play();
            }
        }

        private void ShowPraiseText(AchievementUtils.LevelCompletionStatus status)
        {
            var praiseText = MonoSingleton<PhrasesStorage>.Instance.GetPraiseText(status);
            praiseLabel.label.text = praiseText;
            praiseLabel.animation.Play();
        
            Debug.Log(praiseText);
        }
    }
}
