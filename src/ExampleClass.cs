/*
 * Colors each vertex by height: y 0 is red, y 1 is green and y 0.5 an even mix; Lerp clamps
 * heights outside that range.
 */
using UnityEngine;

public class ExampleClass : MonoBehaviour {

    // Use this for initialization
    void Start () {
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        Vector3[] vertices = mesh.vertices;
        Color[] colors = new Color[vertices.Length];
        for (int i = 0; i < vertices.Length; i++)
            colors[i] = Color.Lerp(Color.red, Color.green, vertices[i].y);
        mesh.colors = colors;
    }
}
