/*
 * Shows a shared tutorial panel while this component is enabled and hides it when disabled,
 * filling it with the officer's icon and job and the message each time it appears.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class TutorPanelSetup : MonoBehaviour
{
	#region Methods
	#region MonoBehaviours methods
	void Start()
	{
	}

	void Update()
	{
	}

	void OnEnable()
	{
        TargetPanel.gameObject.SetActive (true);
        TargetPanel.Init(Officer.Icon, Officer.OfficerJob, Message);
	}

	void OnDisable()
	{
        TargetPanel.gameObject.SetActive (false);	
	}
	#endregion
	#endregion

	#region Fields
	public OfficerDesc Officer;
	public LocalizedString Message;
    public TutorialPanelMain TargetPanel;
	#endregion
}
