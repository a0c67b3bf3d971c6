/*
 * Drives one slot reel's texture by rewriting a four-vertex UV rectangle every LateUpdate.
 * Horizontally it shows TileCountX repeats from xPos; vertically it either bobs with the cosine of
 * elapsed time, so v1 swings between -1 and 1, or follows yPos, which SlotMachineScript sets and
 * autoScroll advances.
 */
using UnityEngine;

public class ScrollingSlot : MonoBehaviour {

    private Mesh mesh;
    public float TileCountX = 10.0f;
    public float TileCountY = 10.0f;
    public float xPos;
    public float yPos; 
	
	public float xSpeed = 1.0f;
	public float ySpeed = 1.0f;
	
	public bool autoScroll = true;
    
    

    float timeSinceStart = 0.0f;
    public bool wavingY = true;


    void Start()
    {
        mesh = GetComponent<MeshFilter>().mesh;
        
    }

    
    void LateUpdate()
    {

        float u1 = xPos;
        float u2 = xPos + TileCountX;
        float v1, v2;
        if(wavingY)
        {
            timeSinceStart += Time.deltaTime;

            v1 = Mathf.Cos(timeSinceStart * ySpeed);
            v2 = Mathf.Cos(timeSinceStart * ySpeed) + TileCountY;
        }
        else
        {
            v1 = yPos;
            v2 = yPos + TileCountY;

        }

        Vector2[] uvs = mesh.uv;
        uvs[0] = new Vector2(u2, v1);
        uvs[1] = new Vector2(u1, v2);
        uvs[2] = new Vector2(u2, v2);
        uvs[3] = new Vector2(u1, v1);

        mesh.uv = uvs;
		
		if(autoScroll){
			
		    xPos += xSpeed * Time.deltaTime; 
		    yPos += ySpeed * Time.deltaTime;
			
		}
    }
}
