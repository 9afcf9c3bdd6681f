using UnityEngine;
using UnityEngine.UI;

public class DebugBackgroundToggle : MonoBehaviour {
	public Toggle toggle;
	[HideInInspector]
	public GameObject obj;
	public Text name;
	public LayoutElement offset;
	public int offset_size;

	// Use this for initialization
	void Start () {
		// Indents each row by 30 units per hierarchy level.
		offset.preferredWidth = offset_size * 30;
		toggle.isOn = obj.activeSelf;
		name.text = obj.name;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnToggle(bool val)
	{
		Debug.Log (toggle.isOn);
		// Uses the toggle's current state, not the passed value, to set the object's active state.
		obj.SetActive (toggle.isOn);
	}
}
