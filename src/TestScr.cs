/*
 * Logs the assigned mesh's bounding-box size to the console every frame.
 */
using UnityEngine;

public class TestScr : MonoBehaviour
{
    public Mesh mesh;

    public void Update()
    {
        Debug.Log(mesh.bounds.size);
    }
}
