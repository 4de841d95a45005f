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
            List<string> packNames = null;
            var sets = (PackSetsInfoHolder) Resources.Load(setsInfoPath);
            var packagesInfo = sets.packInfo;
            foreach (var packageInfo in packagesInfo)
            {
                if (packageInfo.packName == packName)
                {
                    packNames = packageInfo.setNames;
                }
            }

            if (packNames == null)
            {
                throw new SetNamesNotFoundException("Can't find set names for package " + packName);
            }
            return packNames;
        }

        public static int GetNumberOfLevelsInLevelPack(string levelPackName)
        {
            return (GetSetsByPackageName(levelPackName).Count)*16;
        }
    }
}
