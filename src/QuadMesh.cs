/*
 * Gives the object's MeshFilter, in Start, a quad in the XY plane spanning -width to width and
 * -height to height, so it is twice the given size, with UVs covering the whole texture.
 */
using UnityEngine;

public class QuadMesh : MonoBehaviour
{
    public float width;
    public float height;
    void Start()
    {
        MeshFilter mf  =GetComponent<MeshFilter>();
        mf.mesh = CreateMesh(width,height);
    }
    private Mesh CreateMesh(float w , float h ){
        Mesh m = new Mesh();
        m.name = "ScriptedMesh";
        m.vertices = new Vector3[]{
            new Vector3(-w, -h, 0f),
            new Vector3(w, -h, 0f),
            new Vector3(w, h, 0f),
            new Vector3(-w, h, 0f)
        };
        m.uv = new Vector2[]{
            new Vector2 (0,0),
            new Vector2 (1,0),
            new Vector2(1,1),
            new Vector2 (0,1)
        };
        m.triangles = new int[] { 0, 2, 1, 0, 3, 2};
        m.RecalculateNormals();
        return m;
    }
}
