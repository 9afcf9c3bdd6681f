/*
 * Builds a pause-time debug list of scene objects. Each call to SwitchStop flips pause and
 * Time.timeScale and destroys every existing row. On pausing it then walks each root of the active
 * scene and adds one toggle row under Content per active object it visits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BackDebugPanel : MonoBehaviour {
	public RectTransform Content;
	public Transform TogglePrefab;
	private bool pause;
	private List<DebugBackgroundToggle> objects = new List<DebugBackgroundToggle>();
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// The walk is depth-first, and roots start at depth 0, so only depths 0 to 2 get rows. An
	/// inactive object stops the walk for its whole subtree, and the panel's own object is skipped
	/// along with its children.
	/// </summary>
	void Explore(GameObject obj, int deepness)
	{
		if (obj == gameObject || deepness >= 3 || !obj.activeSelf)
			return;
		AddObj(obj, deepness);
		for (int i = 0; i < obj.transform.childCount; i++) {
			Transform t = obj.transform.GetChild (i);
			Explore (t.gameObject, deepness + 1);
		}
	}

	void AddObj(GameObject obj, int offset)
	{
		Transform trn = Instantiate (TogglePrefab, Content);
		trn.localScale = Vector3.one;
		DebugBackgroundToggle item = trn.GetComponent<DebugBackgroundToggle> ();
		item.obj = obj;
		// offset_size is the depth; the row multiplies it by 30 to set its indent width.
		item.offset_size = offset;
		objects.Add (item);
	}

	public void SwitchStop()
	{
		pause = !pause;
		Time.timeScale = pause ? 0f : 1f;
		if (pause) {
			foreach (DebugBackgroundToggle btog in objects)
				DestroyImmediate (btog.gameObject);
			objects.Clear ();
			GameObject [] roots = SceneManager.GetActiveScene().GetRootGameObjects ();
			foreach (GameObject obj in roots)
			{
				Explore (obj, 0);
			}
		} else {
			foreach (DebugBackgroundToggle btog in objects)
				DestroyImmediate (btog.gameObject);
			objects.Clear ();
		}
	}
}
