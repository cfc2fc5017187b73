/*
 * At start, turns the object's mesh inside out by negating every normal and swapping two indices
 * in each triangle to flip its winding. It then gives the result to the MeshCollider.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class ReverseNormals : MonoBehaviour
{
	// Use this for initialization
	private void Start ()
	{

		MeshFilter meshFilter = base.GetComponent (typeof(MeshFilter)) as MeshFilter;
		if (meshFilter != null) {
			// Reading .mesh gives this object its own mesh instance, so the shared mesh asset is
			// left unchanged.
			Mesh mesh = meshFilter.mesh;
			Vector3[] normals = mesh.normals;
			for (int i = 0; i < normals.Length; i++) {
				normals [i] = -normals [i];
			}
			mesh.normals = normals;
			for (int j = 0; j < mesh.subMeshCount; j++) {
				int[] triangles = mesh.GetTriangles (j);
				for (int k = 0; k < triangles.Length; k += 3) {
					int temp = triangles [k];
					triangles [k] = triangles [k + 1];
					triangles [k + 1] = temp;
				}
				mesh.SetTriangles (triangles, j);
			}
		}
		base.GetComponent<MeshCollider> ().sharedMesh = meshFilter.mesh;
	}
}
