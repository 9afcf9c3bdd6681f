/*
 * Hides itself on start; DoUpdate saves the game, waits half a second of real time, then opens
 * UpdateURL, ignoring repeat calls while that coroutine runs.
 */
using MEC;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AppUpdateWindow : MonoBehaviour
{
	public string UpdateURL;
	CoroutineHandle handler;
	private void Start()
	{
		gameObject.SetActive(false);
	}

	public void DoUpdate()
	{
		if (!handler.IsValid)
		{
			handler = Timing.RunCoroutine(UpdateCoroutine(), Segment.RealtimeUpdate);
		}
	}

	IEnumerator<float> UpdateCoroutine()
	{
		SaveLoader.Instance.Save(false);
		yield return Timing.WaitForSeconds(0.5f);
		Application.OpenURL(UpdateURL);
	}
}
