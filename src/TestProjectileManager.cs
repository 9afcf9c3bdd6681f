/*
 * Scene singleton that drives one standalone ProjectilesManager with the main camera, forwarding
 * Update and then LateUpdate to it.
 */
using UnityEngine;

public class TestProjectileManager : MonoBehaviour
{
    private static TestProjectileManager _instance = null;

    public static TestProjectileManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TestProjectileManager>();
            }
            return _instance;
        }
    }

    public ProjectilesManager manager = new ProjectilesManager();

	// Use this for initialization
	void Start () {
	    // Camera.main is used only when the inspector camera field is empty.
	    manager.Init("test_line", Camera.main);
	}

    void Update()
    {
        manager.Update();
    }

    void LateUpdate()
    {
        manager.LateUpdate();
    }
}
