/*
 * Scrolls a quad's texture with a followed object: each LateUpdate rewrites four UVs spanning
 * TileCount repeats, offset by the target's z and y times the follow ratios.
 */
using UnityEngine;

public class ScrollingBackground : MonoBehaviour {

    public float TileCount = 10.0f;

    public float xFollowRatio = 0.01f; 
    public float yFollowRatio = 0.00f;

    public Transform followTransform; //move the texture like we move through world
				
    private Mesh mesh;

    float xPos;
    float yPos; 
		    
    void Start(){
        mesh = GetComponent<MeshFilter>().mesh;
    
    }
    
    void LateUpdate(){

        float u1 = xPos;
        float u2 = xPos + TileCount;
        float v1 = yPos;
        float v2 = yPos + TileCount;

        // Needs a mesh with at least four UVs; xPos and yPos are updated after this write, so the
        // shown offset trails the target by one frame.
        Vector2[] uvs = mesh.uv;
        uvs[0] = new Vector2(u2, v1);
        uvs[1] = new Vector2(u1, v2);
        uvs[2] = new Vector2(u2, v2);
        uvs[3] = new Vector2(u1, v1);
        
        mesh.uv = uvs;

        xPos = followTransform.position.z * xFollowRatio; 
        yPos = followTransform.position.y * yFollowRatio;

    }
}
