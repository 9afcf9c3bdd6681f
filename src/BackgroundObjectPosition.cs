/*
 * Places the object at a random local position and rotation. Init draws each axis on its own,
 * uniformly between the min and max vectors, and applies the results as local position and Euler
 * angles. Nothing moves until something calls Init.
 */
using UnityEngine;

public class BackgroundObjectPosition : MonoBehaviour
{
    public Vector3 min_pos;
    public Vector3 max_pos;

    public Vector3 min_rot;
    public Vector3 max_rot;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init()
    {
        float x_pos = Random.Range(min_pos.x, max_pos.x);
        float y_pos = Random.Range(min_pos.y, max_pos.y);
        float z_pos = Random.Range(min_pos.z, max_pos.z);

        Vector3 GeneratedPosition = new Vector3(x_pos, y_pos, z_pos);



        float x_rot = Random.Range(min_rot.x, max_rot.x);
        float y_rot = Random.Range(min_rot.y, max_rot.y);
        float z_rot = Random.Range(min_rot.z, max_rot.z);

        Vector3 GeneratedRotation = new Vector3(x_rot, y_rot, z_rot);

        transform.localPosition = GeneratedPosition;
        transform.localEulerAngles = GeneratedRotation;
    }
}
