/*
 * Renders the BackPrerender layer through this object's camera into an offscreen texture, copies
 * it to a compressed Texture2D and shows it as a sprite on both background images. RefrechRT does
 * the work on demand. It swaps the camera's target texture and culling mask, restores them after
 * rendering, and releases the render texture.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StarfieldPrerender : MonoBehaviour
{
	RenderTexture rt = null;
	Sprite sprite = null;

	public Image Background1 = null;
	public Image Background2 = null;

	Camera camera;

	bool isInit = false;
	void Start()
	{
		Init();
	}

	void Update()
	{
	}

	public void RefrechRT ()
	{
		if (!isInit) 
		{
			Init ();
		}

		// The texture is released after each render, so it is made again first.
		if (rt == null || !rt.IsCreated ())
			CreateRT ();

		if (rt != null && rt.IsCreated ()) 
		{
			RenderTexture prevRT = camera.targetTexture;
			camera.targetTexture = rt;
			RenderTexture.active = camera.targetTexture;

			int layerMask = camera.cullingMask;
			camera.cullingMask = LayerMask.GetMask ("BackPrerender");
			camera.Render ();

			Texture2D tex = new Texture2D(camera.targetTexture.width, camera.targetTexture.height, TextureFormat.RGB24, false, false);
			// ReadPixels copies from RenderTexture.active, which was set to the camera target just
			// above.
			tex.ReadPixels(new Rect(0, 0, camera.targetTexture.width, camera.targetTexture.height), 0, 0);
			tex.wrapMode = TextureWrapMode.Clamp;
			tex.Compress(true);
			tex.Apply ();


			RenderTexture.active = null;

			rt.Release ();
			camera.targetTexture = prevRT;

			camera.cullingMask = layerMask;

			if (sprite != null)
			{
				// The previous sprite and its texture are destroyed before the new ones replace
				// them, so each refresh leaves only one generated texture.
				Destroy (sprite.texture);
				Destroy (sprite);
			}
			sprite = Sprite.Create (tex, new Rect (0f, 0f, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
			Background1.sprite = sprite;
			Background2.sprite = sprite;
		
		}
		else
		{
			// Only when the texture could not be created: the sprites change on the next call.
			CreateRT ();
		}
	}

	void Init ()
	{
		if (isInit == false)
		{
			camera = GetComponent<Camera> ();
			CreateRT ();
		}
	}

	void CreateRT ()
	{
		if (rt != null)
		{
			rt.Release ();
		}

		rt = new RenderTexture(Screen.width, Screen.height, 0, RenderTextureFormat.ARGB32);
		rt.Create ();


		isInit = true;
	}
}
