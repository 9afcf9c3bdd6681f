/*
 * Plays one ambient clip on this object's AudioSource per Play call, including each enable,
 * reshuffling the array in place at the start of every pass so each clip plays once per pass.
 */
using UnityEngine;

//эмбиент
public class SFXChoser : MonoBehaviour {

    private AudioSource source;
    public AudioClip[] clips;
    private int index;
	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        Play();
    }
	
	public void Play() {
		// Calls before the pool manager is ready, or in the first three seconds of game time, play
		// nothing and do not advance index.
		if ( FastPoolManager.Instance == null || !FastPoolManager.Instance.isInited () || Time.time < 3f )
			return;
        if(source == null)
            source = GetComponent<AudioSource>();

        if(index % clips.Length == 0)
        {
            for (int i = 0; i < clips.Length; ++i)
            { 
              var random = Random.Range(0, clips.Length);
              var temp = clips[i];
              clips[i] = clips[random];
              clips[random] = temp;
            
            }
        }
        
        var current = clips[index%clips.Length];
        source.clip = current;
        source.Play();
        index++;
        
	}
}
