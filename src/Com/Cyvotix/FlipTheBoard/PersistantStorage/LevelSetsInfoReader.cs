/*
 * Looks up a pack's set names in the PackSetsInfoHolder resource at "PackageSetsInfo" and derives
 * the pack's level count from the number of sets.
 */
using System.Collections.Generic;
using Com.Cyvotix.FlipTheBoard.Exceptions;
using Com.Cyvotix.FlipTheBoard.Model;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.PersistantStorage
{
    public static class LevelSetsInfoReader
    {
        private const string setsInfoPath = "PackageSetsInfo";

        public static List<string> GetSetsByPackageName(string packName)
        {
            List<string> setNames = null;
            var setsInfo = (PackSetsInfoHolder) Resources.Load(setsInfoPath);
            foreach (var packageInfo in setsInfo.packInfo)
            {
                // The loop does not stop at a match, so if several entries share the pack name the
                // last one wins. No match leaves null and leads to the exception below.
                if (packageInfo.packName == packName)
                {
                    setNames = packageInfo.setNames;
                }
            }

            if (setNames == null)
            {
                throw new SetNamesNotFoundException("Can't find set names for package " + packName);
            }
            return setNames;
        }

        public static int GetNumberOfLevelsInLevelPack(string levelPackName)
        {
            // For example, 3 sets give 3 * LevelPack.LevelsPerScreen levels.
            return (GetSetsByPackageName(levelPackName).Count)*LevelPack.LevelsPerScreen;
        }
    }
}
