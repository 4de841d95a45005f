/*
 * Singleton store of inspector-set texts: praise lists per completion status, story and dialog
 * strings, and tutorial step texts. Init builds a lookup from status to praise list, which
 * GetPraiseText uses to return a random entry. GetUnhappyShout picks randomly from its own list.
 */
using System.Collections.Generic;
using Com.Cyvotix.Framework;
using Com.Cyvotix.FlipTheBoard.Model;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class PhrasesStorage : MonoSingleton<PhrasesStorage>
    {
        public List<string> 
            noStarPraises,
            oneStarPraises,
            twoStarPraises,
            allStarPraises,
            perfectPraises,
            unhappyShouts;

        public string notAllTilesOccupiedText;

        public string unlockLabPackTitle;
        public string unlockLabPackText;
        public string resetProgressTitle;
        public string resetProgressText;
        public string startCityStory;
        public string startFactoryStory;
        public string startLabStory;
        public string endCityStory;
        public string endFactoryStory;
        public string endLabStory;


        public List<string> tutStepNames;
        public List<string> tutStepDescriptions;

        private IDictionary<AchievementUtils.LevelCompletionStatus, List<string>> _praisePhrases;
    
        /// <summary>
        /// Must run before GetPraiseText. Locked and Unlocked get no entry, so asking for either
        /// throws KeyNotFoundException.
        /// </summary>
        public override void Init()
        {
            _praisePhrases = new Dictionary<AchievementUtils.LevelCompletionStatus, List<string>>();
            // The dictionary holds references to the same list objects, not copies.
            _praisePhrases[AchievementUtils.LevelCompletionStatus.NoStars] = noStarPraises;
            _praisePhrases[AchievementUtils.LevelCompletionStatus.OneStar] = oneStarPraises;
            _praisePhrases[AchievementUtils.LevelCompletionStatus.TwoStars] = twoStarPraises;
            _praisePhrases[AchievementUtils.LevelCompletionStatus.AllStars] = allStarPraises;
            _praisePhrases[AchievementUtils.LevelCompletionStatus.Perfect] = perfectPraises;
        
            Debug.Log("PraiseManager inited.");
        }

        public string GetPraiseText(AchievementUtils.LevelCompletionStatus completionStatus)
        {
            var praises = _praisePhrases[completionStatus];
            
            Debug.Log("count praises: " + praises.Count);
            // Integer Random.Range excludes the upper bound, so four praises give an index from 0
            // to 3. An empty list gives 0, and the indexer then throws.
            var randomIndex = Random.Range(0, praises.Count);

            return praises[randomIndex];
        }

        public string GetUnhappyShout()
        {
            var randomIndex = Random.Range(0, unhappyShouts.Count);
            
            return unhappyShouts[randomIndex];

        }
    }
}
