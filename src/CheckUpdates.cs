/*
 * Compares the installed version code with the latest ARM and x86 codes from Unity Remote
 * Settings, and opens the update window if the installed build is older. Start subscribes to
 * settings updates, loads package info and forces a fetch. UpdateReceived then fills the two
 * last-version fields. Update polls every frame until those fields and the current code are known,
 * decides once, then deactivates this object. Exceptions in either step are sent to Crashlytics.
 */
using System;
using UnityEngine;
using GameLogicEngine;
using UnityEngine.UI;

public class CheckUpdates: MonoBehaviour 
{
	public AppUpdateWindow window;
	public GameInfrastructure infrastructure;

	/// <summary>
	/// -1 means not yet received; Update keeps waiting while either value is 0 or less.
	/// </summary>
	int LastVersionX86 = -1;
	int LastVersionArm7 = -1;

	void Start()
	{
		UnityEngine.RemoteSettings.Updated += UpdateReceived;

		infrastructure.LoadPackageInfo ();
		UnityEngine.RemoteSettings.ForceUpdate ();
	}

	void OnDestroy()
	{
		UnityEngine.RemoteSettings.Updated -= UpdateReceived;
	}

	void Update()
	{
		try
		{
			if (infrastructure.CurrentVersionCode != -1 && LastVersionArm7 > 0 && LastVersionX86 > 0)
			{
				// Even version codes count as ARM builds and odd ones as x86, so code 42 is
				// compared with the ARM value.
				bool arm = infrastructure.CurrentVersionCode % 2 == 0;

				bool ArmUpdateNeeded = arm && infrastructure.CurrentVersionCode < LastVersionArm7;
				bool X86UpdateNeeded = !arm && infrastructure.CurrentVersionCode < LastVersionX86;

				string debugInfo = string.Empty;

				debugInfo += "Current version code = " + infrastructure.CurrentVersionCode.ToString () + "\n";
				debugInfo += (arm ? "ARM" : "X86") + "\n";
				debugInfo += ("Last version code = " + (arm ? LastVersionArm7 : LastVersionX86).ToString () + "\n");

				if (ArmUpdateNeeded || X86UpdateNeeded)
				{
					debugInfo += "NEED TO UPDATE APPLICATION!\n";
					Debug.Log (debugInfo);
					window.gameObject.SetActive (true);
				}
				else
				{
					Debug.Log ("APPLICATION IS UP TO DATE");
				}

				gameObject.SetActive (false);
			}
		}
		catch(Exception e)
		{
			Fabric.Crashlytics.Crashlytics.RecordCustomException("Check Updates", "X3", e.StackTrace);
		}
	}

	void CheckUpdate ()
	{
		try
		{
			string debugInfo = "Load last versions numbers:\n";

			LastVersionArm7 = UnityEngine.RemoteSettings.GetInt ("version_arm7");
			debugInfo += "Arm version=" + LastVersionArm7.ToString () + "\n";
			LastVersionX86 = UnityEngine.RemoteSettings.GetInt ("version_x86");
			debugInfo += ("X86 version=" + LastVersionX86.ToString () + "\n");

			Debug.Log (debugInfo);
		}
		catch(Exception e)
		{
			Fabric.Crashlytics.Crashlytics.RecordCustomException("Check Update fails", "X3", e.StackTrace);
		}
	}

	void UpdateReceived ()
	{
		CheckUpdate ();
	}
}
