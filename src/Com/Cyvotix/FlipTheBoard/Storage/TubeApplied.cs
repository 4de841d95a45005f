/*
 * Holds the TubeTypes value that TubesPool.RecycleTube reads to pick a tube's pool.
 */
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Storage
{
    public class TubeApplied : MonoBehaviour
    {
        public TubeTypes type;
    }
}
