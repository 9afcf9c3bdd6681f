/*
 * Defines the sound categories with a per-category TypeVolume and MaxSounds set in the inspector,
 * and exposes the scene's SoundManager through a static Instance found on first use.
 */
using UnityEngine;

[System.Serializable]
public class SoundDescription
{
    public SoundManager.SoundType Type;
    public float TypeVolume = 1f;
    public int MaxSounds = 10;
}

public class SoundManager : MonoBehaviour {

    public enum SoundType
    {
        Explosion = 0,
        Projectile,
        Beam,
        MissileBlow,
        Music,
        Warp,
        UI,
        UICongratulations
    }

    static SoundManager _instance;
    public SoundDescription[] Descs;

    public static SoundManager Instance
    {
        get {
            // If no SoundManager exists, the field stays null and the scene is searched again on
            // the next access.
            if (_instance == null)
            {
                _instance = Object.FindObjectOfType<SoundManager>();
            }

            return _instance;
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
