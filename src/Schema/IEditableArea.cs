/*
 * Declares, for this assembly only, an area whose position, rotation and scale editing can each be
 * switched on. It carries Vector3 values for position and rotation, a lock flag for each position
 * axis, and a show-forward flag.
 */
using UnityEngine;

namespace Schema {
    internal interface IEditableArea {
        bool EditPosition { set; get; }

        bool EditRotation { set; get; }

        bool EditScale { set; get; }

        Vector3 UpdatePosition { get; set; }

        Vector3 UpdateRotation { set; get; }

        bool LockPosAxeX { set; get; }

        bool LockPosAxeY { set; get; }

        bool LockPosAxeZ { set; get; }

        bool ShowForward { set; get; }
    }
}
