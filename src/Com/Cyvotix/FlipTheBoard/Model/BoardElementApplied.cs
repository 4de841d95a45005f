/*
 * Identifies a board tile by id, side, type and color, and answers type and color questions about
 * it. In Awake it picks a hole or solid material for its color and, for hydrants, creates the
 * MoveSequence. In Start a hydrant registers itself with MoveStorage and refreshes its material;
 * because its own Awake runs before its Start, the sequence already exists at that point. A tile
 * can also hold the tube drawn into it and return that tube to the TubesPool.
 */
using Com.Cyvotix.Framework;
using Com.Cyvotix.FlipTheBoard.Moves;
using Com.Cyvotix.FlipTheBoard.Storage;
using Com.Cyvotix.FlipTheBoard.Utilities;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Model {
    /// <summary>
    /// This component is placed on board elements to identify
    /// board element in later operations
    /// </summary>
    public class BoardElementApplied : MonoBehaviour
    {
        public int id;
        public BoardSides side;
        public ElementTypes type;
        public BubbleColors color;

        public BoardElementApplied pairedHydrant;

        private Transform _incomingTube;

        public Transform IncomingTube { get; set; }

        public MoveSequence MoveElementBelongsTo { get; set; }

        private void Awake()
        {
            SetTileMaterial();
            CreateMoveSequenceIfHydrant();
        }

        private void SetTileMaterial()
        {
            // Connector tiles count as holes and get the hole material; every other type gets the
            // solid one, and both are chosen by color.
            gameObject.renderer.material = IsHole()
                ? MonoSingleton<MaterialStorage>.Instance.GetHoleTileMaterial(color)
                : MonoSingleton<MaterialStorage>.Instance.GetSolidTileMaterial(color);
        }

        private void Start()
        {
            InitHydrant();
        }

        private void CreateMoveSequenceIfHydrant()
        {
            if (IsHydrant())
            {
                MoveElementBelongsTo = new MoveSequence();
            }
        }

        private void InitHydrant()
        {
            if (IsHydrant())
            {
                MonoSingleton<MoveStorage>.Instance.SaveMove(this);
                GeneralUtils.UpdateElementMaterial(this, this.color);
            }
        }

        /// <summary>
        /// Returns the tube to the pool and clears the reference, so a second call does nothing.
        /// </summary>
        public void DestroyElementConnection()
        {
            if (IncomingTube != null)
            {
                MonoSingleton<TubesPool>.Instance.RecycleTube(IncomingTube);
                IncomingTube = null;
            }
        }

        public bool IsFront()
        {
            return side == BoardSides.Front;
        }

        public bool IsRear()
        {
            // Any side other than Front counts as rear.
            return !IsFront();
        }

        public bool IsOnSameSide(BoardElementApplied other)
        {
            return side == other.side;
        }

        public bool IsSameElement(BoardElementApplied other)
        {
            // Unlike BoardElementAplliedComparer, this ignores color: the same side and id are
            // enough.
            return IsOnSameSide(other) && (id == other.id);
        }

        public bool IsHole()
        {
            return type == ElementTypes.Connector;
        }

        public bool IsHydrant()
        {
            return type == ElementTypes.ColorfulBubble;
        }

        public bool IsFreeTile()
        {
            return type == ElementTypes.EmptyBubble;
        }

        public bool IsObstacle()
        {
            return type == ElementTypes.Obstacle;
        }

        public bool IsColorful()
        {
            return !IsColorless();
        }

        public bool IsColorless()
        {
            return color == BubbleColors.NoColor;
        }

        public bool IsSameColor(BoardElementApplied other)
        {
            return color == other.color;
        }

        public bool IsColorlessFreeTile()
        {
            return IsFreeTile() && IsColorless();
        }

        public bool IsColorfulHole()
        {
            return IsHole() && IsColorful();
        }

        /// <summary>
        /// A hole with NoColor is unoccupied; a colored hole is reported by IsColorfulHole instead.
        /// </summary>
        public bool IsUnoccupiedHole()
        {
            return IsHole() && IsColorless();
        }
    }
}
