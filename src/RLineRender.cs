using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws straight bands as one mesh: each line is a quad of four vertices (start left, start
/// right, end left, end right), so the end of a line and the start of the next can be moved
/// together through vertices and UpdateVertex.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
public class RLineRender : MonoBehaviour
{
	public Vector3[] vertices = new Vector3[0];

	private readonly List<Vector3> lineVertices = new List<Vector3>();
	private readonly List<int> triangles = new List<int>();
	private Mesh mesh;

	/// <summary>
	/// A band from start to end, width wide: across the line on the ground plane, or upright when
	/// vertical.
	/// </summary>
	public void AddLine(Vector3 start, Vector3 end, float width, bool vertical)
	{
		Vector3 across = vertical ? Vector3.up : Vector3.Cross(end - start, Vector3.up).normalized;
		Vector3 half = across * width / 2f;
		int first = lineVertices.Count;

		lineVertices.Add(start + half);
		lineVertices.Add(start - half);
		lineVertices.Add(end + half);
		lineVertices.Add(end - half);

		triangles.AddRange(new int[] { first, first + 2, first + 1, first + 1, first + 2, first + 3 });
	}

	public void BuildMesh()
	{
		vertices = lineVertices.ToArray();

		mesh = new Mesh();
		mesh.vertices = vertices;
		mesh.triangles = triangles.ToArray();
		mesh.RecalculateBounds();

		GetComponent<MeshFilter>().mesh = mesh;
	}

	public void UpdateVertex()
	{
		mesh.vertices = vertices;
		mesh.RecalculateBounds();
	}
}
