/*
 * Immutable destination point whose position is fixed when it is constructed.
 */
using Misc;
using UnityEngine;

namespace Models
{
    public class HiddenObjectPosition : IDestinationPoint
    {
        public Vector3 PointPosition { get; }

        public HiddenObjectPosition(Vector3 pointPosition)
        {
            PointPosition = pointPosition;
        }
    }
}
