using UnityEngine;

/// <summary>
/// A line through CustomLineVertex points, drawn as a flat strip mesh whose width and colour run
/// from the start values to the end values.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class CustomLineRenderer : MonoBehaviour {
	private CustomLineVertex[] vertices = new CustomLineVertex[0];
	private float startWidth = 1, endWidth = 1;
	private Color startColor = Color.white, endColor = Color.white;
	private Mesh mesh;

	private void Awake () {
		mesh = new Mesh();
		GetComponent<MeshFilter>().mesh = mesh;
	}

	public void SetVertexCount(int count){
		vertices = new CustomLineVertex[count];
		for (int i = 0; i < count; i++)
			vertices[i] = new CustomLineVertex();
		BuildMesh();
	}

	public void SetPosition(int index, Vector3 position){
		vertices[index].position = position;
		BuildMesh();
	}

	public void SetWidth(float start, float end){
		startWidth = start;
		endWidth = end;
		BuildMesh();
	}

	public void SetColor(Color start, Color end){
		startColor = start;
		endColor = end;
		BuildMesh();
	}

	private void BuildMesh(){
		int n = vertices.Length;
		Vector3[] points = new Vector3[n*2];
		Color[] colors = new Color[n*2];
		int[] triangles = new int[n > 1 ? (n-1)*6 : 0];

		for (int i = 0; i < n; i++){
			CustomLineVertex v = vertices[i];
			float t = n > 1 ? i/(n-1f) : 0;
			v.width = startWidth + (endWidth-startWidth)*t;
			v.color = Color.Lerp(startColor, endColor, t);

			// The strip lies flat, its sides square to the line's heading at this point.
			Vector3 heading = vertices[i < n-1 ? i+1 : i].position - vertices[i > 0 ? i-1 : i].position;
			Vector3 side = Vector3.Cross(heading, Vector3.up).normalized * (v.width/2);
			points[i*2] = v.position - side;
			points[i*2+1] = v.position + side;
			colors[i*2] = colors[i*2+1] = v.color;

			if (i < n-1){
				int[] quad = { i*2, i*2+2, i*2+1, i*2+1, i*2+2, i*2+3 };
				quad.CopyTo(triangles, i*6);
			}
		}

		mesh.vertices = points;
		mesh.colors = colors;
		mesh.triangles = triangles;
	}
}
