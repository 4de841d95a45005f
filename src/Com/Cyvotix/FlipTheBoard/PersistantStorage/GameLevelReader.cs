/*
 * Loads a level asset from Unity's Resources by path and turns it into a GameLevelModel holding
 * two square grids of element models, one for the front and one for the rear. The asset stores
 * each side as a flat array read row by row. The rear array is read with its columns mirrored, so
 * both grids share the model's row and column coordinates. Each element keeps its asset id and
 * type and is tagged with the side it came from.
 */
using Com.Cyvotix.FlipTheBoard.Exceptions;
using Com.Cyvotix.FlipTheBoard.Model;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.PersistantStorage
{
    public static class GameLevelReader
    {
        public static GameLevelModel ReadGameLevelModel(string path)
        {
            var gameLevelAsset = ReadSerializedGameLevel(path);
            return ConstructModelGameLevel(gameLevelAsset);
        }

        private static GameLevelAsset ReadSerializedGameLevel(string path)
        {
            // Resources.Load returns null for a missing path, and the cast passes that null on, so
            // reading BoardSize in ConstructModelGameLevel throws. An asset of another type makes
            // the cast itself throw.
            return (GameLevelAsset) Resources.Load(path);
        }

        private static GameLevelModel ConstructModelGameLevel(GameLevelAsset gameLevelAsset)
        {
            var boardSize = gameLevelAsset.BoardSize;
            var levelIndex = gameLevelAsset.LevelIndex;
            var frontElements = new BoardElementModel[boardSize, boardSize];
            var rearElements = new BoardElementModel[boardSize, boardSize];

            for (var row = 0; row < boardSize; row++)
            {
                for (var column = 0; column < boardSize; column++)
                {
                    var serializedFrontElement = GetFrontSerializedElement(gameLevelAsset, row, column);
                    var serializedRearElement = GetRearSerializedElement(gameLevelAsset, row, column);

                    frontElements[row, column] = CreateBoardElementModel(serializedFrontElement, BoardSides.Front);
                    rearElements[row, column] = CreateBoardElementModel(serializedRearElement, BoardSides.Rear);
                }
            }

            return new GameLevelModel(levelIndex, boardSize, frontElements, rearElements);
        }

        private static BoardElementModel CreateBoardElementModel(BoardElementAsset serializedElement, BoardSides side)
        {
            BoardElementModel elementModel;
            // Only colorful bubbles take a color. Other types use the constructor without one, so
            // their asset color is not read.
            if (serializedElement.ElementType == ElementTypes.ColorfulBubble)
            {
                elementModel = new BoardElementModel(
                    serializedElement.ElementId,
                    serializedElement.ElementType,
                    side,
                    serializedElement.ElementColor);
            }
            else
            {
                elementModel = new BoardElementModel(
                    serializedElement.ElementId,
                    serializedElement.ElementType, side);
            }

            return elementModel;
        }

        private static BoardElementAsset GetFrontSerializedElement(GameLevelAsset gameLevelAsset, int row, int column)
        {
            // Row-major flat index: with BoardSize 4, row 1, column 2 gives 4*1+2 = 6.
            var id = gameLevelAsset.BoardSize*row + column;
            return gameLevelAsset.FrontElements[id];
        }

        private static BoardElementAsset GetRearSerializedElement(GameLevelAsset gameLevelAsset, int row, int column)
        {
            // Columns are mirrored: with BoardSize 4, row 1, column 0 gives 4*1+3 = 7, the last
            // entry of that row in the asset.
            var id = gameLevelAsset.BoardSize*row + (gameLevelAsset.BoardSize - column - 1);
            return gameLevelAsset.RearElements[id];
        }
    }
}
