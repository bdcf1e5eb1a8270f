/*
 * Builds a grid mesh once at start and assigns it to meshFilter. InitWaterMesh places height times
 * width vertices row by row, scaled by sizeScale, with UVs from 0 to 1 and one shared tangent.
 */
using UnityEngine;
using System;

public class WaterCreateMesh : MonoBehaviour {

	public int height = 10;
	public int width = 10;
	public MeshFilter meshFilter;

	private Vector3 size = Vector3.zero;

	public int maxLOD;

	// Use this for initialization
	void Start () {
		InitWaterMesh();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void InitWaterMesh()
	{
		Mesh mesh = new Mesh();
	
		int i = 0, j = 0;
		Vector3[] vertices = new Vector3[height * width];
		Vector4[] tangents = new Vector4[height * width];
		Vector2[] uv = new Vector2[height * width];

		// The UV step lets the last column and row reach exactly 1; width 10 gives 1/9 per column.
		// Both dimensions must exceed 1.
		Vector2 uvScale = new Vector2(1.0f / (width - 1.0f), 1.0f / (height-1.0f));
		Vector3 sizeScale = new Vector3(size.x / (width - 1.0f), 1.0f ,height - 1.0f);
		//构建网格
		for ( i = 0; i < height; i ++)
		{
			for (j = 0; j < width; j ++)
			{
				Vector3 vertex = new Vector3( j , 0.0f , i);
				// Row-major index: with width 10, row 2 and column 3 land at 23.
				vertices[i * width + j] = Vector3.Scale(sizeScale , vertex);
				
				uv[i * width + j] = Vector2.Scale(new Vector2(j,i), uvScale);
			}
		}
		mesh.vertices = vertices;
		mesh.uv = uv;
		
		for (i = 0; i < height; i ++)
			for( j = 0; j < width; j ++)
			{
				tangents[i * width + j] = new Vector4( 1 , 0 , 0 , -1);
			}
		
		mesh.tangents = tangents;

		//创建LOD用到的Index信息
		for (int LODLevel = 0; LODLevel < maxLOD; LODLevel ++)
		{
			Vector3[] LODVertices = new Vector3[(int)(height /Math.Pow(2, LODLevel) + 1)*(int)(width /Math.Pow(2 , LODLevel) + 1)];
			Vector2[] LODuv = new Vector2[(int)(height /Math.Pow(2, LODLevel) + 1)*(int)(width /Math.Pow(2 , LODLevel) + 1)];
			int index = 0;

		}
		meshFilter.mesh = mesh;
	}
}
