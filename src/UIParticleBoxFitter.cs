/*
 * Emits a burst from a ParticleSystem whose shape is stretched over the parent RectTransform's
 * rect. The system and parent are cached on the first Play.
 */
using UnityEngine;

public class UIParticleBoxFitter : MonoBehaviour,IFastPoolItem 
{
	ParticleSystem ps;
	RectTransform parent;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Play(int spawn_count)
	{
		if(ps==null)
		{
			ps = GetComponent<ParticleSystem>();
		}
		if(parent==null)
		{
			parent = transform.parent as RectTransform;
		}
		ParticleSystem.ShapeModule shape = ps.shape;

		// Shape x and y take the parent's rect size; z stays zero, giving a flat emission area.
		Vector3 scale = Vector3.zero;
		scale.x = parent.rect.width;
		scale.y = parent.rect.height;
		shape.scale = scale;

		// A zero-width parent emits nothing.
		if(parent.rect.width != 0)
		{
			ps.Emit(spawn_count);
		}
	}

	public void Stop()
	{
		// Needs Play to have run first, since ps is only cached there.
		ps.Stop();
	}

	public bool isPlaying()
	{
		return ps!=null && ps.isPlaying;
	}

	public void OnFastInstantiate(FastPool pool)
	{
		
	}

	public void OnFastDestroy()
	{
		
	}
}
