/*
 * Builds the playable board for one level. It resets the board parent and works out a centring
 * offset. It then spawns one prefab per grid cell, first for the front face and then for the rear,
 * and parents every spawned object under boardParent, so turning that transform turns the whole
 * board. Spawned elements are stored in two dictionaries keyed by element id, one per face.
 * Updating hydrant exits, building the path graphs and pairing hydrants all read those
 * dictionaries, so the surfaces must be built before any of those steps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.Cyvotix.Framework; 
using Com.Cyvotix.FlipTheBoard.Model; 
using Com.Cyvotix.FlipTheBoard.Managers; 

namespace Com.Cyvotix.FlipTheBoard.BoardView {
    /// <summary>
    /// Builds the board with prefab pieces.
    /// </summary>
    public class BoardConstructor : MonoBehaviour {
        #region Const 
        private const float ElementSize = 1f; 
        /// <summary>
        /// Smallest supported board size; the borders list starts at this size, so a board of size
        /// N uses borders[N - 3].
        /// </summary>
        private const int MinBoardSize = 3; 
        #endregion

        #region Public properties 
        public Transform boardParent; 
        public Transform markerPrefab; 
        public Transform emptyTilePrefab; 
        public Transform hydrantPrefab; 
        public Transform holePrefab; 
        public Transform cityObstaclePrefab; 
        public Transform factoryObstaclePrefab; 
        public Transform labObstaclePrefab; 
        /// <summary>
        /// Border prefabs ordered by board size from MinBoardSize upward; a board size with no
        /// matching entry makes AddBorders throw an index error.
        /// </summary>
        public List<Transform> borders; 
        #endregion

        #region Private properties 
        private GameLevelModel _gameLevelToConstruct;
        Dictionary<ElementTypes, Transform> _elementPrefabs;
        /// <summary>
        /// Obstacle prefabs keyed by level pack name; an obstacle cell uses the prefab of the pack
        /// currently open, whatever its element type.
        /// </summary>
        Dictionary<string, Transform> _obstaclePrefabs;
        private float _offset; 
        private Dictionary<int, BoardElementApplied> _currentFrontElements;
        private Dictionary<int, BoardElementApplied> _currentRearElements;
        private HydrantExitsSwitcher _hydrantExitsSwitcher;
        #endregion

        /// <summary>
        /// Build a board acording to gameLevel.
        /// </summary>
        /// <param name="gameLevel">Level to construct</param>
        public void ConstructBoard(GameLevelModel gameLevel) {
            _gameLevelToConstruct = gameLevel; 

            // Each step needs the one before it: the offset needs the level, the surfaces need the
            // offset and the fresh prefab and id dictionaries, and exits, graphs and pairing need
            // the filled id dictionaries.
            ResetParentRotation();
            CalculateTileOffset();

            InitDictionaries();

            BuildSurfaces();
            UpdateHydrantExits(); 
            AddFingerPositionMarker();
            AddBorders(); 

            PathFinder.Instance.CreateGraphs(_currentFrontElements, _currentRearElements);
            HydrantLinker.LinkHydrants(_currentFrontElements, _currentRearElements); 

            Logger.D("Board Construction Finished");
        }

        private void InitDictionaries() {
            InitElementPrefabsDictionary();
            InitObstaclePrefabsDictionary();
            InitDictionariesForPathfinding();
        }

        private void InitElementPrefabsDictionary() {
            _elementPrefabs = new Dictionary<ElementTypes, Transform>();
            _elementPrefabs[ElementTypes.EmptyBubble] = emptyTilePrefab;
            _elementPrefabs[ElementTypes.Connector] = holePrefab;
            _elementPrefabs[ElementTypes.ColorfulBubble] = hydrantPrefab;
        }

        private void InitObstaclePrefabsDictionary() {
            _obstaclePrefabs = new Dictionary<string, Transform>();
            _obstaclePrefabs["City"] = cityObstaclePrefab;
            _obstaclePrefabs["Factory"] = factoryObstaclePrefab;
            _obstaclePrefabs["Laboratory"] = labObstaclePrefab;
        }

        private void InitDictionariesForPathfinding() {
            _currentFrontElements = new Dictionary<int, BoardElementApplied>();
            _currentRearElements = new Dictionary<int, BoardElementApplied>();
        }

        #region Init board 
        private void ResetParentRotation() {
            boardParent.Reset();
        }

        private void CalculateTileOffset() {
            // Example: BoardSize 5 gives 5 / 2 - 0.5 = 2, so tile centres run from -2 to 2, one
            // unit apart; BoardSize 4 gives 1.5, with centres at -1.5, -0.5, 0.5 and 1.5.
            _offset = _gameLevelToConstruct.BoardSize / 2f - 0.5f; 
        }
        #endregion 

        #region Build surfaces 
        private void BuildSurfaces() {
            BuildFrontSurface(); 
            BuildRearSurface(); 
        }

        private void BuildFrontSurface() {
            BuildSingleSurface(_gameLevelToConstruct.FrontElements); 
        }

        private void BuildRearSurface() {
            BuildSingleSurface(_gameLevelToConstruct.RearElements); 
        }

        /// <summary>
        /// Walks the grid row by row (i) and column by column (j). Every cell must hold a model,
        /// since its Side is read, and that Side, not the array the cell came from, decides
        /// placement and orientation.
        /// </summary>
        private void BuildSingleSurface(BoardElementModel[,] modelElements) {
            float size = _gameLevelToConstruct.BoardSize; 
            for (int i = 0; i < size; i++) {
                for (int j = 0; j < size; j++) {
                    BoardElementModel modelElement = modelElements[i, j];
                    Vector3 elementPosition = GetElementPosition(j, i, modelElement.Side); 
                    BoardElementApplied appliedElement = ConstructAppliedElement(modelElement, elementPosition);

                    SaveElementForGraph(appliedElement); 
                }
            }
        }
        #endregion 

        #region Instantiate elements 
        private BoardElementApplied ConstructAppliedElement(BoardElementModel modelElement, Vector3 elementPosition) {
            Transform prefab = GetPrefabByTypeAndSide(modelElement);
            Transform constructedElement = Instantiate(prefab, elementPosition, Quaternion.identity) as Transform;

            SetConstructedElementRotation(constructedElement, modelElement.Side); 
            constructedElement.parent = boardParent;

            BoardElementApplied appliedElement = constructedElement.GetComponent<BoardElementApplied>();
            InitAppliedElementProperties(modelElement, appliedElement);

            return appliedElement;
        }

        private void InitAppliedElementProperties(BoardElementModel model, BoardElementApplied applied) {
            applied.id = model.Id;
            applied.side = model.Side;
            SetAppliedElementColor(model, applied);
        }

        /// <summary>
        /// Front tiles are mirrored in x while rear tiles are not, and both share the same y at z
        /// 0. Example with BoardSize 3 (offset 1): front column 0 is at x 1 and column 2 at x -1,
        /// while rear column 0 is at x -1; row 0 is at y 1 on either face.
        /// </summary>
        private Vector3 GetElementPosition(float column, float row, BoardSides side) {
            if (side == BoardSides.Front) {
                 return new Vector3(-column + _offset, -row + _offset, 0f); 
            }
             return new Vector3(column - _offset, -row + _offset, 0f); 
        }

        private Transform GetPrefabByTypeAndSide(BoardElementModel elementModel) {
            // Only the City, Factory and Laboratory pack names are mapped, so any other name
            // throws KeyNotFoundException, as does a non-obstacle type other than the three
            // registered ones.
            if (elementModel.IsObstacle ) {
                return _obstaclePrefabs[UIManager.Instance.CurrentLevelPackName];
            }
            return _elementPrefabs[elementModel.Type];
        }

        private void SetConstructedElementRotation(Transform element, BoardSides side) {
            // The first two steps set the rear orientation (tipped about x, then half-turned about
            // the tile's own y); for front tiles the whole rotation is replaced by 90 degrees
            // about x.
            element.rotation = Quaternion.AngleAxis(-90f, Vector3.right);
            element.Rotate(0f, 180f, 0f);
            if (side == BoardSides.Front) {
                element.rotation = Quaternion.AngleAxis(90f, Vector3.right);
            }
        }

        private void SetAppliedElementColor(BoardElementModel modelElement, BoardElementApplied appliedElement) {
            // Only hydrant cells take a colour from the model; other elements keep whatever colour
            // the prefab holds.
            if (modelElement.Type == ElementTypes.ColorfulBubble) {
                appliedElement.color = modelElement.Color; 
            }
        }

        private void SaveElementForGraph(BoardElementApplied appliedElement) {
            // A duplicate id on the same face overwrites the earlier entry, while both spawned
            // objects stay under the board.
            if (appliedElement.IsFront()) {
                _currentFrontElements[appliedElement.id] = appliedElement; 
            } else {
                _currentRearElements[appliedElement.id] = appliedElement; 
            }
        }
        #endregion 

        #region Add markers 
        private void AddFingerPositionMarker() {
            Transform marker = Instantiate(markerPrefab, CalculateMarkerPosition(), Quaternion.identity) as Transform; 
            marker.parent = boardParent; 
        }

        private Vector3 CalculateMarkerPosition() {
            // Puts the marker below the board centre at 0.6 times the board size; for BoardSize 5
            // that is -(2.5 + 0.5) = -3, giving (0, -3, 0).
            float y = -(_gameLevelToConstruct.BoardSize / 2f + _gameLevelToConstruct.BoardSize * 0.1f); 
            return new Vector3(0f, y);
        }
        #endregion 

        #region Borders
        /// <summary>
        /// Appends borders for board. Must be called on first build and on screen resize
        /// </summary>
        public void AddBorders() {
            int boardSizeOffset = _gameLevelToConstruct.BoardSize - MinBoardSize; 
            // Example: BoardSize 5 gives index 2. The border is spawned at the origin with its
            // prefab's own rotation and then parented to the board, and each call spawns one more
            // border.
            Transform borderChild = Instantiate(borders[boardSizeOffset], Vector3.zero, borders[boardSizeOffset].rotation) as Transform;
            borderChild.parent = boardParent;
        }
        #endregion 

        #region Update hydrants exits
        private void UpdateHydrantExits() {
            _hydrantExitsSwitcher = new HydrantExitsSwitcher(_currentFrontElements, _currentRearElements);
            // The loop runs over the rear count and reads the front dictionary with the same
            // index, so both faces must use ids 0 to Count - 1; a missing front id throws
            // KeyNotFoundException.
            for (int i = 0; i < _currentRearElements.Count; i++) {
                BoardElementApplied frontElement = _currentFrontElements[i];
                BoardElementApplied rearElement = _currentRearElements[i];
                if (frontElement.IsHydrant()) {
                    _hydrantExitsSwitcher.UpdateHydrantExits(frontElement);
                }
                if (rearElement.IsHydrant()) {
                    _hydrantExitsSwitcher.UpdateHydrantExits(rearElement);
                }
            }
        }
        #endregion
    } 
} 
