/*
 * Builds the full list of twelve achievement progress records from the saved level packs, using
 * the ids of the current platform. Awake picks the iOS or Android ids once and stores them in
 * fields. CreateAchievements then joins three star tiers, three wrench tiers and six level pack
 * records, in that order, and logs each record's progress before returning. Each record pairs an
 * id with a target and the player's current count: star and wrench records share one total across
 * all packs, while pack records use that pack's own counts. CreateAchievements must run after
 * Awake, because the id fields are null until then.
 */
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Model;
using UnityEngine;
using System.Collections.Generic;

namespace Com.Cyvotix.FlipTheBoard.Integration
{

    /// <summary>
    /// Monobehaviour that helps gather the app's achievements.
    /// </summary>
    public class AchievementsCreator : MonoBehaviour
    {
        /*********************** Achievement ids ***********************/
        private string _starBronzeId;
        /// <summary>
        /// Each id field holds either the iOS or the Android id for one achievement, fixed in Awake
        /// for the lifetime of this component.
        /// </summary>
        private string _starSilverId;
        private string _starGoldId;
        private string _wrenchBronzeId;
        private string _wrenchSilverId;
        private string _wrenchGoldId;
        private string _cityCompleteId;
        private string _cityCompletePerfectId;
        private string _factoryCompleteId;
        private string _factoryCompletePerfectId;
        private string _labCompleteId;
        private string _labCompletePerfectId;

        /// <summary>
        /// Unity calls Awake once when the component is loaded, and that is where the id fields get
        /// their values.
        /// </summary>
        private void Awake()
        {
            SetIds();
        }

        private void SetIds()
        {
            // Only an iPhone player gets the iOS ids; every other platform, including the editor
            // and desktop builds, gets the Android ids.
            _starBronzeId = (Application.platform == RuntimePlatform.IPhonePlayer)
                ? MoblieAchievementUtils.StarsCollectorBronzeId_IOS
                : MoblieAchievementUtils.StarsCollectorBronzeId_ANDROID;
            _starSilverId = (Application.platform == RuntimePlatform.IPhonePlayer)
                ? MoblieAchievementUtils.StarsCollectorSilverId_IOS
                : MoblieAchievementUtils.StarsCollectorSilverId_ANDROID;
            _starGoldId = (Application.platform == RuntimePlatform.IPhonePlayer)
                ? MoblieAchievementUtils.StarsCollectorGoldId_IOS
                : MoblieAchievementUtils.StarsCollectorGoldId_ANDROID;
            _wrenchBronzeId = (Application.platform == RuntimePlatform.IPhonePlayer)
                ? MoblieAchievementUtils.WrenchCollectorBronzeId_IOS
                : MoblieAchievementUtils.WrenchCollectorBronzeId_ANDROID;
            _wrenchSilverId = (Application.platform == RuntimePlatform.IPhonePlayer)
                ? MoblieAchievementUtils.WrenchCollectorSilverId_IOS
                : MoblieAchievementUtils.WrenchCollectorSilverId_ANDROID;
            _wrenchGoldId = (Application.platform == RuntimePlatform.IPhonePlayer)
                ? MoblieAchievementUtils.WrenchCollectorGoldId_IOS
                : MoblieAchievementUtils.WrenchCollectorGoldId_ANDROID;
            _cityCompleteId = (Application.platform == RuntimePlatform.IPhonePlayer)
                ? MoblieAchievementUtils.CityCompleteId_IOS
                : MoblieAchievementUtils.CityCompleteId_ANDROID;
            _cityCompletePerfectId = (Application.platform == RuntimePlatform.IPhonePlayer)
                ? MoblieAchievementUtils.CityCompletePerfectId_IOS
                : MoblieAchievementUtils.CityCompletePerfectId_ANDROID;
            _factoryCompleteId = (Application.platform == RuntimePlatform.IPhonePlayer)
                ? MoblieAchievementUtils.FactoryCompleteId_IOS
                : MoblieAchievementUtils.FactoryCompleteId_ANDROID;
            _factoryCompletePerfectId = (Application.platform == RuntimePlatform.IPhonePlayer)
                ? MoblieAchievementUtils.FactoryCompletePerfectId_IOS
                : MoblieAchievementUtils.FactoryCompletePerfectId_ANDROID;
            _labCompleteId = (Application.platform == RuntimePlatform.IPhonePlayer)
                ? MoblieAchievementUtils.LabCompleteId_IOS
                : MoblieAchievementUtils.LabCompleteId_ANDROID;
            _labCompletePerfectId = (Application.platform == RuntimePlatform.IPhonePlayer)
                ? MoblieAchievementUtils.LabCompletePerfectId_IOS
                : MoblieAchievementUtils.LabCompletePerfectId_ANDROID;
        }

        /// <summary>
        /// Returns a new list on each call, so the caller owns it. With valid packs it always holds
        /// twelve records: star tiers, then wrench tiers, then City, Factory and Laboratory
        /// completion, then the three perfect records.
        /// </summary>
        public List<MobileReward> CreateAchievements(List<LevelPack> levelPacks)
        {
            List<MobileReward> achievementsList = new List<MobileReward>();

            achievementsList.AddRange(GetStarAchievements(levelPacks));
            achievementsList.AddRange(GetWrenchAchievements(levelPacks));

            // level pack achievements .
            IDictionary<string, LevelPack> packsDictionary = MoblieAchievementUtils.ToDictionary(levelPacks);
            // GetLevelPackAchievements finds packs by name, so the list is first keyed by
            // levelPackName; when names repeat, only the last pack with that name is kept.
            achievementsList.AddRange(GetLevelPackAchievements(packsDictionary));


            foreach (var mobileReward in achievementsList)
            {
                // CalculatePercentageProgress is called here only for logging; the records are
                // returned unchanged.
                Debug.Log(mobileReward.Id + " " + mobileReward.CalculatePercentageProgress());
            }

            return achievementsList;
        }

        // Creating star achievements with new         num of stars ~~~~~~~
        private List<MobileReward> GetStarAchievements(List<LevelPack> levelPacks)
        {
            // One total across every pack feeds all three star tiers, so the tiers differ only in
            // their target: with 30 stars the records are 30 of 25, 30 of 200 and 30 of 500.
            int totalStarsCollected = CountAchievementUtils.CalcTotalStarsCollected(levelPacks);

            //creating the  achievements
            var starsBronzeAchievement = new MobileReward(_starBronzeId, MoblieAchievementUtils.NumberOfStarsToGetBronze, totalStarsCollected
                );
            var starsSilverAchievement = new MobileReward(_starSilverId, MoblieAchievementUtils.NumberOfStarsToGetSilver, totalStarsCollected
                );
            var starsGoldAchievement = new MobileReward(_starGoldId, MoblieAchievementUtils.NumberOfStarsToGetGold, totalStarsCollected

                );
            //setting up the achievements list
            var achievementsList = new List<MobileReward>();
            achievementsList.Add(starsBronzeAchievement);
            achievementsList.Add(starsSilverAchievement);
            achievementsList.Add(starsGoldAchievement);

            return achievementsList;
        }

        // updating  the new wrenches achievements
        private List<MobileReward> GetWrenchAchievements(List<LevelPack> levelPacks)
        {
            // Works the same way as the star tiers, over the total wrench count; 12 wrenches gives
            // 12 of 5, 12 of 50 and 12 of 150.
            int totalWrenchesCollected = CountAchievementUtils.CalcTotalWrenchesCollected(levelPacks);

            //creating achievements
            var wrenchBronzeAchievement = new MobileReward(_wrenchBronzeId, MoblieAchievementUtils.NumberOfWrenchesToGetBronze, totalWrenchesCollected
                );
            var wrenchSilverAchievement = new MobileReward(_wrenchSilverId, MoblieAchievementUtils.NumberOfWrenchesToGetSilver, totalWrenchesCollected
                );
            var wrenchGoldAchievement = new MobileReward(_wrenchGoldId, MoblieAchievementUtils.NumberOfWrenchesToGetGold, totalWrenchesCollected

                );

            // creating an achievements list 
            var achievementsList = new List<MobileReward>();
            achievementsList.Add(wrenchBronzeAchievement);
            achievementsList.Add(wrenchSilverAchievement);
            achievementsList.Add(wrenchGoldAchievement);

            return achievementsList;
        }

        // calculating the new level pack achievements
        private List<MobileReward> GetLevelPackAchievements(
            IDictionary<string, LevelPack> levelPacks)
        {
            //extracting the level packs
            var city = levelPacks["City"];
            // These lookups throw KeyNotFoundException if the saved progress has no pack named
            // exactly City, Factory or Laboratory, so the saved pack names must match these
            // strings.
            var factory = levelPacks["Factory"];
            var lab = levelPacks["Laboratory"];
            
            
            //Adding new number of levelss to complete in each level pack ( let just name it completeAchievement)

            var cityCompleteAchievement = new MobileReward(_cityCompleteId, city.NumberOfLevels, city.CompletedLevelsCount);
            // Completion records use the pack's level count as the target and its completed level
            // count as progress, so a 20-level pack with 12 levels done gives 12 of 20.
            var factoryCompleteAchievement = new MobileReward(_factoryCompleteId, factory.NumberOfLevels, factory.CompletedLevelsCount);
            var labCompleteAchievement = new MobileReward(_labCompleteId, lab.NumberOfLevels, lab.CompletedLevelsCount);

            // Perfect records keep the level count as the target but measure progress by the
            // pack's WrenchCount, so a 20-level pack with 8 wrenches gives 8 of 20, even when its
            // completion record is already full.
            var cityCompletePerfectAchievement = new MobileReward(_cityCompletePerfectId, city.NumberOfLevels, city.WrenchCount);
            var factoryCompletePerfectAchievement = new MobileReward(_factoryCompletePerfectId, factory.NumberOfLevels , factory.WrenchCount);
            var labCompletePerfectAchievement = new MobileReward(_labCompletePerfectId, lab.NumberOfLevels , lab.WrenchCount);

            //setting up the achievements list
            var achievementsList = new List<MobileReward>();
            // The list holds all three completion records first, then all three perfect records.
            achievementsList.Add(cityCompleteAchievement);
            achievementsList.Add(factoryCompleteAchievement); 
            achievementsList.Add(labCompleteAchievement);
            achievementsList.Add(cityCompletePerfectAchievement);
            achievementsList.Add(factoryCompletePerfectAchievement);
            achievementsList.Add(labCompletePerfectAchievement);

            return achievementsList;
        }
    }
}
