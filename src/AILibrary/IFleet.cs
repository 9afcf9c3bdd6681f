using UnityEngine;

namespace AILibrary
{
    /// <summary>
    /// A ship or group steered by AIEngine: steering inputs, orbit limits, pose and target.
    /// </summary>
    public interface IFleet
    {
        float GetRight();
        void SetRight(float right);
        float GetForward();
        void SetForward(float forward);
        float GetOrbitRadiusMin();
        float GetOrbitRadiusMax();
        float GetCurrentSpeed();
        float GetRotationSpeed();
        Vector3 GetPosition();
        Vector3 GetRightVector();
        Vector3 GetForwardVector();
        IFleet GetTarget();
        void SetTarget(IFleet target);
        void DropTarget(IFleet target);
    }
}
