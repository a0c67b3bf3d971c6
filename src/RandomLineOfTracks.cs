/*
 * Lays out an endless run of procedurally shaped track chunks along +Z and fills them with pickups
 * and crates. Start calls GenerateInitial, which builds initialChunks tiles, drops the car onto
 * the track by raycast and starts PollSpawning; that coroutine adds one chunk each time the car
 * passes a threshold tied to tileZ. Each chunk receives the previous chunk's end height through
 * yPosition so heights join, and difficulty grows with every polled chunk to roughen later
 * terrain.
 */
using UnityEngine;
using System.Collections;

public class RandomLineOfTracks : MonoBehaviour {

    public GameObject trackBasis;
    public GameObject[] trackChunks;
    public GameObject[] pickupPrefabs;
    public GameObject cratePrefab;

    public Transform startPoint;
    public Transform carToPutAtStartPoint;

    float spawnTriggerZ; //when the player reaches this Z they spawn next chunk
    Vector3 lastSpawnPosition; //used to store where next chunk should spawn.

    public float trackLength = 200;

    public int initialChunks = 4;

    float yPosition;

    /// <summary>
    /// Index of the furthest chunk spawned; PollSpawning compares the car against it and places the
    /// next chunk at tileZ * trackLength.
    /// </summary>
    int tileZ;

    /// <summary>
    /// Added to the amplitude and frequency ranges of each polled chunk; it rises 0.06 per chunk
    /// and is capped at 7.5, reached after about 125 chunks.
    /// </summary>
    float difficulty;

    void Start()
    {
        GenerateInitial();	
    }

    IEnumerator PollSpawning()
    {
        while (true)
        {

            yield return null;

            // The threshold is measured from world z 0. Example with initialChunks 4 and
            // trackLength 200: tileZ is 3, so once the car passes z 200 chunk 4 spawns at offset
            // 800 and the next threshold becomes 400.
            if (carToPutAtStartPoint.position.z > ((tileZ- 2) * trackLength))
            {

                tileZ++;

                // Range's int upper bound is exclusive, so specific is 1 to 100 and the first
                // branch is taken 9 times in 100, giving lower amplitude and higher frequency;
                // otherwise hills are taller and slower.
                int specific = Random.Range(1, 101);

                GameObject newTrackObject = Instantiate(trackBasis, transform.position + new Vector3(0, 0, tileZ * trackLength), transform.rotation) as GameObject;

                PerlinTrackGenerator newTrackInstance = newTrackObject.GetComponent<PerlinTrackGenerator>();
                newTrackInstance.seed = Random.Range(0f, 256f);

                if (specific < 10)
                {
                    newTrackInstance.amplitude = Random.Range(4.0f + difficulty, 5.0f + difficulty);
                    newTrackInstance.frequency = Random.Range(5.0f + difficulty, 10.0f + difficulty);
                }
                else
                {                    
                    newTrackInstance.amplitude = Random.Range(8.0f + difficulty, 16 + difficulty);
                    newTrackInstance.frequency = Random.Range(2 + difficulty, 3.0f + difficulty);
                }



                // GenerateTerrain must run before getYpos so yPosition carries this chunk's end
                // height to the next one.
                newTrackInstance.GenerateTerrain(yPosition);
                yPosition = newTrackInstance.getYpos();

                // lastSpawnPosition stays in step with tileZ, holding the start z of the chunk
                // just made, so the powerup range covers exactly that chunk's length.
                spawnTriggerZ = lastSpawnPosition.z;
                lastSpawnPosition += new Vector3(0, 0, trackLength); //set where to position the next block of track
                SpawnPowerupsToZ(spawnTriggerZ, lastSpawnPosition.z);



                difficulty += 0.06f;

                if (difficulty > 7.5f)
                {
                    difficulty = 7.5f;
                }

            }
            
        }
    }

    public void GenerateInitial()
    {

        yPosition = 0;

        tileZ = 0;

        for (; tileZ < initialChunks; tileZ++)
        {
            GameObject newTrackObject = Instantiate(trackBasis, transform.position + new Vector3(0, 0, tileZ *  trackLength), transform.rotation) as GameObject;

            PerlinTrackGenerator newTrackInstance = newTrackObject.GetComponent<PerlinTrackGenerator>();
            newTrackInstance.seed = Random.Range(0f, 256f);

            // The first tile is nearly flat so the car starts on level ground.
            if (tileZ == 0)
            {
                newTrackInstance.amplitude = 1;
                newTrackInstance.frequency = 2;
            }
            else
            {
                newTrackInstance.amplitude = Random.Range(5f, 15f);
                newTrackInstance.frequency = Random.Range(1, 2.5f);
            }

            
            newTrackInstance.GenerateTerrain(yPosition);
            yPosition = newTrackInstance.getYpos();

            if (tileZ == (initialChunks - 2))
            {
                //we should spawn the next object when hitting 1 block before the last object
                spawnTriggerZ = transform.position.z + ((tileZ) * trackLength);
            }

            if (tileZ == (initialChunks - 1))
            {
                //then we store where we should spawn the next object
                //last object in chain

                //first set where the last object ends.
                lastSpawnPosition = transform.position + new Vector3(0, 0, (tileZ + 1) * trackLength);
            }

        }

        // After the loop tileZ equals initialChunks; backing off to the last built index sets
        // PollSpawning's first threshold at (initialChunks - 3) * trackLength.
        tileZ--; //back it off by one so collision logic works.

        Vector3 startingPos;

        startingPos = transform.position + new Vector3(0, 0, initialChunks * trackLength);

        RaycastHit RHIT;

        // The car is placed one unit above whatever the downward ray from startPoint hits; on a
        // miss it stays where it is and only a log line is written.
        if (Physics.Raycast(startPoint.position, -Vector3.up, out RHIT))
        {
            Vector3 newPosition = RHIT.point;
            newPosition += new Vector3(0, 1, 0);
            carToPutAtStartPoint.position = newPosition;
        }
        else
        {
            Debug.Log("ERROR IN TRACK GENERATOR: Starting Raycast found no track!");
        }

        // Pickups begin 20 units past the start point and run to the end of the initial chunks.
        SpawnPowerupsToZ(startPoint.position.z + 20, startingPos.z);

        StartCoroutine(PollSpawning());

    }

    void SpawnPowerupsToZ(float startZ, float endZ)
    {

        float nextOffsetZ = 60;

        for (float z = startZ; z < endZ;)
        {


            // Values 0 to Length are possible; Length itself, one chance in Length + 1, means a
            // crate, and any other value indexes pickupPrefabs.
            int rand = Random.Range(0, pickupPrefabs.Length + 1);

            // Three to five pickups per group, placed four units apart.
            int multiQty = Random.Range(3, 6);

            // Gap to the next group, 60 to 140 units, added after the group's own spacing.
            nextOffsetZ =Random.Range(60f,140f);

            if (rand == pickupPrefabs.Length)
            {
                //then we spawn a crate

                RaycastHit RHIT;

                // Rays start at height 5000 on startPoint's x; where nothing is hit, nothing
                // spawns.
                if (Physics.Raycast(new Vector3(startPoint.position.x, 5000, z), -Vector3.up, out RHIT))
                {
                    Vector3 newPosition = RHIT.point;
                    newPosition += new Vector3(0, 1.5f, 0);
                    Instantiate(cratePrefab, newPosition, cratePrefab.transform.rotation);

                }

            }
            else
            {
                //then we spawn some pickups

                for (int i = 0; i < multiQty; i++)
                {
                    RaycastHit RHIT;

                    if (Physics.Raycast(new Vector3(startPoint.position.x, 5000, z), -Vector3.up, out RHIT))
                    {
                        Vector3 newPosition = RHIT.point;
                        newPosition += new Vector3(0, 1.0f, 0);
                        Instantiate(pickupPrefabs[rand], newPosition, pickupPrefabs[rand].transform.rotation);
                    }

                    // The group is not bounded by endZ, so one begun just before endZ can reach up
                    // to 16 units past it. Example: 3 pickups starting at z 100 sit at 100, 104
                    // and 108, and z leaves the group at 112.
                    z += 4;
                }

            }

            z += nextOffsetZ;


        }
    }
}
