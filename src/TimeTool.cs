/*
 * Eases Time.timeScale toward a target speed and counts nested pauses in stack. Each Stop targets
 * 0; each Play undoes one Stop, and normal speed returns only when the count reaches zero. Update
 * moves the scale each frame, but in ForceMode Stop and Play apply it at once.
 */
using UnityEngine;

public class TimeTool
{
	static int stack = 0;
	static float TargetSpeed = 1.0f;
	static float CurrentSpeed = 1.0f;
	static float PauseSpeed = 0.5f;
	static float PlaySpeed = 0.3f;
	static float NormalSpeed = 1.0f;

	public static bool ForceMode = false;

	public static void Stop()
	{
		TargetSpeed = 0.0f; 
		stack += 1;

		if (ForceMode)
			Update ();

		StatEngine.Instance.FlushBufferedData ();
	}

	public static void Play()
	{
		stack -= 1;
		if (stack <= 0)
			TargetSpeed = NormalSpeed;

		if (ForceMode)
			Update ();
	}

    public static void Update()
    {
        if (CurrentSpeed != TargetSpeed)
        {
            var speed = (TargetSpeed > CurrentSpeed) ? PlaySpeed : PauseSpeed;

            if (ForceMode)
            {
                CurrentSpeed = TargetSpeed;
            }
            else
            {
                // Slowing moves 1/PauseSpeed per real second and speeding up moves 1/PlaySpeed, so
                // pausing from 1 takes 0.5 s and resuming takes 0.3 s.
                CurrentSpeed = Mathf.MoveTowards(CurrentSpeed, TargetSpeed, Time.unscaledDeltaTime / speed);
            }

            Scale(CurrentSpeed);
        }
    }

	public static void SetNormalSpeed(float speed)
	{
		if (TargetSpeed == NormalSpeed)
		{
			TargetSpeed = speed;
		}

		NormalSpeed = speed;
	}

	public static void Scale (float value)
	{
		Time.timeScale = value;
	}

	public static float GetScale ()
	{
		return Time.timeScale;
	}

	public static bool isPauseOn()
	{
		return stack > 0;
	}
}
