/*
 * Builds one chunk of road as a procedural strip: a flat ribbon trackWidth wide whose height along
 * Z follows Noise.Generate scaled by amplitude, plus a vertical side wall SideHeight tall hanging
 * under the road's x = 0 edge. GenerateTerrain fills the road and wall vertex, UV and tangent
 * lists in lockstep, four vertices per segment, so one triangle list serves both meshes. Heights
 * are shifted so the first row sits at startY, and the last row's height is kept in endY for
 * getYpos, letting a caller chain chunks end to end.
 */
using System.Collections.Generic;
using UnityEngine;

public class PerlinTrackGenerator : MonoBehaviour 
{
	
	public float trackLength = 200;
	public float trackWidth = 40;
    public int segments = 10;
	public float frequency = 8;
	public float amplitude = 80;

    public float SideHeight = 50.0f;
	public float seed = 5;

	public Material roadMaterial;
	public Material sideMaterial;

	private GameObject sideWall;
	
    MeshFilter meshFilter;
    MeshFilter sideWallMeshFilter;

    float endY; //stores last Y position.

	public void GenerateTerrain(float startY = 0.0f) 
    {
        // Renderer components are created on the first call only; later calls reuse them and just
        // rebuild the mesh data.
        if (!meshFilter)
        {
 
            meshFilter = gameObject.AddComponent<MeshFilter>();
            gameObject.AddComponent<MeshRenderer>();

            gameObject.renderer.material = roadMaterial;
        }

        //Generate walls

        if (!sideWall)
        {
            // The wall is a separate, unparented object that copies this object's position once,
            // at creation, so its local vertices line up with the road's.
            sideWall = new GameObject();

            //Set the position.
            sideWall.transform.position = transform.position;
        
            //Add a mesh filter and renderer, set the material, and get a reference to the mesh filter.
            sideWallMeshFilter = sideWall.AddComponent<MeshFilter>();

            sideWall.AddComponent<MeshRenderer>();
            sideWall.renderer.material = sideMaterial;
        }

        List<Vector4> cTangents = new List<Vector4>();
        List<Vector3> vertices = new List<Vector3>();
        List<Vector2> uvs = new List<Vector2>();
        List<int> triangles = new List<int>();

        List<Vector4> sideWallcTangents = new List<Vector4>();
        List<Vector3> sideWallvertices = new List<Vector3>();
        List<Vector2> sideWalluvs = new List<Vector2>();

        // Example: trackLength 200 and segments 10 give segmentDistance 20, ten quads and forty
        // vertices per mesh, with ucoord starting one segment ahead of vcoord at 0.1.
        var segmentDistance = trackLength / segments;
        float y = 0;
        int count = 0;
        float vcoord = 0;
        float ucoord = segmentDistance / trackLength;


        float uFactor = 3;
        float frequencyPlacement = 15;


        // Sampling the starting noise value once gives offsetStart, which shifts every height so
        // the first row lands exactly on startY and meets the previous chunk's end.
        y = Noise.Generate(frequencyPlacement*frequency, seed) * amplitude; 
        float offsetStart = startY - y;

		float offsetingZ = 0;
		// Each pass emits a near row at offsetingZ and a far row one segment ahead; offsetingZ
		// steps forward, back, then forward again, so the net advance is one segment and the next
		// pass's near row reuses this far row's noise sample.
		while (offsetingZ < trackLength) {

			y = (Noise.Generate(frequencyPlacement*frequency, seed) * amplitude) + offsetStart;
			vertices.Add(new Vector3(0, y, offsetingZ));
			uvs.Add(new Vector2(1, 0));

			vertices.Add(new Vector3(-trackWidth, y, offsetingZ));
			uvs.Add(new Vector2(0, 0));
			// Wall u runs from 0 to uFactor (3) along the chunk and v from 0 to 3 down its height,
			// so the wall texture repeats three times each way.
			sideWallvertices.Add(new Vector3(0,y-SideHeight,offsetingZ));
			sideWalluvs.Add(new Vector2(vcoord*uFactor,uFactor));
			
			sideWallvertices.Add(new Vector3(0, y, offsetingZ));
			sideWalluvs.Add(new Vector2(vcoord*uFactor,0));
			offsetingZ += segmentDistance;
			
			// Advances the noise input by 1/segments per segment, so one chunk sweeps
			// frequencyPlacement from 15 to 16; with frequency 8 the sampled input runs from 120
			// to 128.
			frequencyPlacement += 1.0f / (trackLength / segmentDistance);
			y = (Noise.Generate(frequencyPlacement*frequency, seed) * amplitude) + offsetStart;
			vertices.Add(new Vector3(-trackWidth, y, offsetingZ));
			uvs.Add(new Vector2(0, 1));

			vertices.Add(new Vector3(0, y, offsetingZ));
			uvs.Add(new Vector2(1, 1));
			
			sideWallvertices.Add(new Vector3(0, y, offsetingZ));
			sideWalluvs.Add(new Vector2(ucoord*uFactor, 0));
			
			sideWallvertices.Add(new Vector3(0,y-SideHeight,offsetingZ));
			sideWalluvs.Add(new Vector2(ucoord*uFactor,uFactor));
			
			ucoord += segmentDistance / trackLength;
			
			vcoord += segmentDistance / trackLength;
			
			offsetingZ -= segmentDistance;

			// Both meshes use these indices, which works only because road and wall each add
			// exactly four vertices per pass in the same quad order.
			triangles.Add(count);
			triangles.Add(count+1);
			triangles.Add(count+2);            
			triangles.Add(count+2);
			triangles.Add(count+3);
			triangles.Add(count);
			
			count += 4;
			
			
		// One tangent per vertex, four per pass, keeps each tangent array the same length as its
		// vertex array.
		Vector4 ctangent = VoxelTangent.GetCardinalTangentDirection(CardinalTangent.Right);
        for (int i = 0; i < 4; i++)
		{
			cTangents.Add(ctangent);
		}
			
			
		ctangent = VoxelTangent.GetCardinalTangentDirection(CardinalTangent.Up);
        for (int i = 0; i < 4; i++)
		{
			sideWallcTangents.Add(ctangent);
		}
			offsetingZ += segmentDistance;
		}

        // Holds the far row's height from the last pass, which getYpos hands to the next chunk as
        // its startY.
        endY = y; //store Y position for next block

        // Vertices are assigned before triangles so the indices refer to an existing vertex array.
        meshFilter.mesh.vertices = vertices.ToArray();
        meshFilter.mesh.uv = uvs.ToArray();
        meshFilter.mesh.triangles = triangles.ToArray();
        meshFilter.mesh.Optimize();
        // Any previous collider is removed and a new MeshCollider added once the road mesh has its
        // geometry.
        if (collider)
        {
            DestroyImmediate(collider);
        }
        gameObject.AddComponent<MeshCollider>();
        
        // Normals are computed from the finished triangles before the tangents are set.
        meshFilter.mesh.RecalculateNormals();
        
        meshFilter.mesh.tangents = cTangents.ToArray();
        
        sideWallMeshFilter.mesh.vertices = sideWallvertices.ToArray();
        sideWallMeshFilter.mesh.uv = sideWalluvs.ToArray();
        sideWallMeshFilter.mesh.triangles = triangles.ToArray();
        sideWallMeshFilter.mesh.Optimize();
        sideWallMeshFilter.mesh.RecalculateNormals();
        
        sideWallMeshFilter.mesh.tangents = sideWallcTangents.ToArray();
	}

    /// <summary>
    /// Meaningful only after GenerateTerrain has run; before that it returns 0.
    /// </summary>
    public float getYpos()
    {
        return endY;
    }
}
