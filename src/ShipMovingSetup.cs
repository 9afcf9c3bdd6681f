/*
 * Serializable movement parameters handed to a movement controller through SetMovingSetup.
 * Instances can be changed at runtime, as the torpedo behaviour does with RotationStrat.
 */
using System;

[Serializable]
public class ShipMovingSetup
{
	public enum RotatingStrategy
	{
		Default = 0,
		OnVector = 1,
		None = 2,
		TurnRight = 3,
		TurnLeft = 4
	}

	public enum SpeedStrategy
	{
		Default = 0
	}

	public float OrbitRadiusMin;

	public float OrbitRadiusMax;

	public float RotationSpeed;

	public float MaxMovementSpeed;

	public float Acceleration;

	public float EvasionSize;

	public RotatingStrategy RotationStrat;

	public SpeedStrategy SpeedStrat;

	public bool ApplyTargetMoving = true;
}
