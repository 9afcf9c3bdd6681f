/*
 * Shows a Unity ad when OnClick fires, then writes the show result to the log and to the assigned
 * Text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ADS_TEST : MonoBehaviour 
{
	Button button;
	public Text text;

	void Start()
	{
		button = GetComponent<Button> ();
	}

	void Update()
	{
		
	}

	public void OnClick()
	{
		Advertisement.Show(new ShowOptions(){resultCallback = ShowResultHandler});
	}

	void ShowResultHandler (ShowResult res)
	{
		Debug.Log (res.ToString ());
		text.text = res.ToString ();
	}
}
