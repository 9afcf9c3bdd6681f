/*
 * Shows one of several textures on the skybox material, moving to the next one on each new-level
 * event from the engine dispatcher; the listener is added in Start and removed in OnDestroy.
 */
using UnityEngine;

public class SkyBoxController : MonoBehaviour
{
	public Texture2D[] textures;
	private MeshRenderer render;

	private int textureIndex = 0;

	// Use this for initialization
	void Start ()
	{
		render = GetComponent<MeshRenderer> ();
		GameLogicEngine.Engine.Instance.dispatcher.AddListener (EngineEventsHandler);

		UpdateTexture ();
	}

	void OnDestroy ()
	{
		GameLogicEngine.Engine.Instance.dispatcher.RemoveListener (EngineEventsHandler);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void UpdateTexture()
	{
		// The wrapped index is stored back, so with 3 textures the third new-level event returns
		// to index 0; setting it on sharedMaterial changes every renderer using that material.
		textureIndex = textureIndex % textures.Length;
		render.sharedMaterial.SetTexture ("_MobText", textures [textureIndex]);
	}

	void EngineEventsHandler(int type)
	{
		var cur = (GameLogicEngine.Engine.EventTypes)type;
		switch (cur) 
		{
			case GameLogicEngine.Engine.EventTypes.NewLevel:
				textureIndex++;
				UpdateTexture();

			break;
		}
	}
}
