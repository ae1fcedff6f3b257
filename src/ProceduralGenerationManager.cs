/*
 * Drives endless generation each frame. It rereads the equipped background and the current player
 * and asks the obstacle spawner to check its position. It spawns pillars when the player comes
 * within spawnDistance of the next pillar slot and lays backgrounds ahead of the player.
 * Backgrounds live under a child named Backgrounds, newest last.
 */
using UnityEngine;

public class ProceduralGenerationManager : MonoBehaviour {

    public GameObject[] backgrounds;
    public GameObject currentBackground;
	Transform player;
    public ObsticleSpawning os;
    public float spawnDistance = 15f;
    [HideInInspector]
    public int currentObstacle;
    [HideInInspector]
    public float pillarPositionX;
    bool SpawnBackground = true;
    int points;

    // Use this for initialization
    void Start () {
     
        currentBackground = backgrounds[FindObjectOfType<GameControl>().currentlyEquippedBackground];
        // The first background starts at the origin. Later ones are placed relative to the last
        // child under Backgrounds.
        Instantiate(currentBackground, new Vector3(0, 0, 0), Quaternion.identity, transform.FindChild("Backgrounds"));
        currentObstacle = 1;
    }

    // Update is called once per frame
    void Update () {
      
        currentBackground = backgrounds[FindObjectOfType<GameControl>().currentlyEquippedBackground];
        player = FindObjectOfType<PlayerController>().player;
        os.PositionCheck();
        PillarSpawning();

        if (player != null)
        { BackgroundSpawning(); }

    }

    public void Points(int _points)
    {
        
        _points = points + 1;
        
    }

    public void PillarSpawning()
    {
        if (player != null) { 
            // Pillar slots start at x = -15 and step by the spawner's lengthToNextPillar. With
            // currentObstacle 3 and a length of 10, the slot is at 15.
            pillarPositionX = -15 + currentObstacle * os.lengthToNextPillar;
            

            if (Mathf.Abs(player.position.x - pillarPositionX) <= spawnDistance)
            {
                
                Debug.Log("SpawningObstacles");
                os.SpawnObstacle_Pillar();
            }
            else if (Mathf.Abs(player.position.x - pillarPositionX) > spawnDistance)
            {
                // Once the player is farther than spawnDistance from the slot, the spawner's
                // checkPosition flag is set true.
                if (os.checkPosition == false)
                {
                    FindObjectOfType<ObsticleSpawning>().checkPosition = true;
                }
            }
        }
    }


    public void BackgroundSpawning()
    {

        float spawnPointX;
        float startingBackground = transform.FindChild("Backgrounds").GetChild(transform.FindChild("Backgrounds").childCount - 1).position.x;

        // A new background is spawned 31.5 units past the newest one once the player is within 5
        // units of the newest one's x, and SpawnBackground blocks the next frame. For example,
        // with the newest at 0 and the player at -5, one spawns at 31.5. When the player nears
        // 31.5 the flag resets, and a later frame spawns one at 63.
        if ((Mathf.Abs(player.position.x - startingBackground) <= 5) && SpawnBackground == true)
        {
            SpawnBackground = false;

            Debug.Log("Spawning new background");
            spawnPointX = startingBackground + 31.5f;

            currentBackground = Instantiate(currentBackground, new Vector3(spawnPointX, 0f, 0), Quaternion.identity, transform.FindChild("Backgrounds"));

            // Beyond three backgrounds, the first child, the oldest, is destroyed.
            if (transform.FindChild("Backgrounds").childCount > 3)
            {
                Destroy(transform.FindChild("Backgrounds").GetChild(0).gameObject);

            }
        }

        else if (SpawnBackground == false)
        {

            if (Mathf.Abs(player.position.x - startingBackground) <= 5)
            {
                SpawnBackground = true;
            }
        }
    }
        

}
