using UnityEngine;

namespace Misc
{
    /// <summary>
    /// A place the stepmother can be sent to.
    /// </summary>
    public interface IDestinationPoint
    {
        Vector3 PointPosition { get; }
    }
}
