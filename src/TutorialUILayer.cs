/*
 * Modal overlay that holds a tutorial prompt on screen: Init arms it with a callback, a delay and
 * an optional target rect, and a press after the delay that lands inside the target, or anywhere
 * when there is none, runs Stop and then the callback. The static UILayerIsOn flag is what
 * tutorial steps and UIButtonDisabler read to hold off while it is up.
 */
using System;
using UnityEngine;

public class TutorialUILayer : MonoBehaviour
{
	#region Methods
	void Start()
	{
	}

	void Update()
	{
		// Unscaled time lets the delay run out while the game is paused.
		ClickDelay -= Time.unscaledDeltaTime;
		if(ClickDelay <= 0)
		{
            if (Input.GetMouseButton(0) || Input.touchCount > 0)
            {
                if (!OnPauseForAnimation)
                   OnClick();
            }
        }
	}

	public void Init(System.Action onClick, float delay, RectTransform clickObject)
	{
        if (CirclesController == null)
        {
            CirclesController = GetComponent<TutorialCirclesController>();
        }
        ClickObject = clickObject;
		GameLogicEngine.Engine.Instance.AddRewardStat("Tutorial window");
		ClickDelay = delay;
		action = onClick;
		TutorialUILayer.UILayerIsOn = true;
		this.gameObject.SetActive(true);
        if (CirclesController != null && clickObject != null)
        {
            CirclesController.Run(clickObject);
        }
	}

	public void Stop()
	{
		if(!this.gameObject.activeSelf)
			return;
            if (CirclesController != null && ClickObject != null)
            {
                CirclesController.Stop();
            }
            TutorialUILayer.UILayerIsOn = false;
		// The layer is hidden before action runs, so a callback that calls Init again leaves the
		// new prompt visible.
		this.gameObject.SetActive(false);
		action();
	}

	public void OnClick()
	{
        if (ClickDelay <= 0)
        {
            if (ClickObject == null || RectTransformUtility.RectangleContainsScreenPoint(ClickObject, Input.mousePosition))
            {
                Stop();
            }
        }
	}

    public void FakeOnClick()
    {
        Debug.Log("FakeOnClick");
    }
	#endregion

	#region Fields
    float ClickDelay;
	System.Action action;
    RectTransform ClickObject;
    TutorialCirclesController CirclesController;
    public static bool UILayerIsOn = false;
    public bool OnPauseForAnimation;
	#endregion
}
