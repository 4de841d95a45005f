/*
 * Defines three level pack name strings and returns them in City, Factory, Laboratory order. Each
 * call builds a new list, so a caller may change it freely.
 */
using System.Collections.Generic;

namespace Com.Cyvotix.FlipTheBoard.PersistantStorage
{
    public static class LevelPackNames
    {
        public const string City = "City";
        public const string Factory = "Factory";
        public const string Laboratory = "Laboratory";

        public static List<string> GetAllPackNames()
        {
            var packNames = new List<string>();
            packNames.Add(City);
            packNames.Add(Factory);
            packNames.Add(Laboratory);
            return packNames;
        }
    }
}
