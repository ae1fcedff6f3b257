/*
 * Spawns paired upper and lower pillars with a coin between them, one step further along x per
 * obstacle, under this object's transform. It then uses the player's x position to trigger scoring
 * and vertical-mode switching, and to remove children left behind. The obstacle index is shared
 * with ProceduralGenerationManager, whose counter is advanced here before use. The player
 * reference is refreshed every frame in Update, so PositionCheck does nothing until a
 * PlayerController has supplied one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObsticleSpawning : MonoBehaviour
{
    /// <summary>
    /// Position of the last child the player passed; once the player's x goes beyond it, the next
    /// child becomes the target.
    /// </summary>
    Vector3 nextPilarCheck;
    [HideInInspector]
    public int points;
    public Transform player;
    [HideInInspector]
    public bool checkPosition;

    public ProceduralGenerationManager gen;

    public GameObject coinPrefab;
    public GameObject pillarPrefab;
    GameObject UpperPillar, LowerPillar;

    public float lengthToNextPillar;
    public int pillarAmount;
    float lengthBetweenPillars, pillarHeight;
    float upperPillarLength;
    float lowerPillarLength;
    [HideInInspector]
    public int currentPillar;

    public float totalPillarLength = 40.0f;

    void Update()
    {
        player = FindObjectOfType<PlayerController>().player;    
    }

    void Start()
    {
        // Allows one pass of the reach-or-cleanup check in PositionCheck; both branches clear it
        // again.
        checkPosition = true;
    }
    
    public void SpawnObstacle_Pillar()
    {
        FindObjectOfType<ProceduralGenerationManager>().currentObstacle++;
        currentPillar = FindObjectOfType<ProceduralGenerationManager>().currentObstacle;

        LowerPillar = pillarPrefab;
        UpperPillar = pillarPrefab;

        // Upper length falls between 34.5 and 37, so the lower one gets the remainder of 40, from
        // 3.0 to 5.5.
        upperPillarLength = Random.Range(34.5f, 37.0f);
        lowerPillarLength = totalPillarLength - upperPillarLength;
        pillarHeight = Random.Range(-3.0f, 3.0f);

        // Negative y scale flips each pillar vertically; the scale is written to the prefab
        // reference, so both instances inherit it.
        UpperPillar.transform.localScale = new Vector3(1.0f, -upperPillarLength, 1.0f);
        LowerPillar.transform.localScale = new Vector3(1.0f, -lowerPillarLength, 1.0f);

        // For example, pillar 3 with lengthToNextPillar 10 sits at x = -12.5 + 30 = 17.5.
        UpperPillar = Instantiate(UpperPillar, new Vector3(-12.5f + currentPillar * lengthToNextPillar, 10.0f + pillarHeight, 0.0f), Quaternion.identity, this.transform);
        LowerPillar = Instantiate(LowerPillar, new Vector3(-12.5f + currentPillar * lengthToNextPillar, -10.0f + pillarHeight, 0.0f), Quaternion.identity, this.transform);

        // Upper y minus lower y is always 20, so the coin's y reduces to pillarHeight.
        Instantiate(coinPrefab, new Vector3(-12.5f + currentPillar * lengthToNextPillar, -20.0f + UpperPillar.transform.position.y - LowerPillar.transform.position.y + pillarHeight, 0.0f), Quaternion.identity, this.transform);
    }

    public void PositionCheck()
    {
        if (player != null)
        {
            for (int i = 0; i < this.transform.childCount; i++)
            {
                if (player.position.x > nextPilarCheck.x)
                {
                    nextPilarCheck = this.transform.GetChild(i).position;
                    // Every child passed in this loop starts its own delayed scoring coroutine.
                    StartCoroutine(EnterVerticalMode());
                }
            }

            if (-12.5f + currentPillar * lengthToNextPillar <= player.position.x && checkPosition)
            {
                checkPosition = false;
            }
            else if (checkPosition)
            {
                checkPosition = false;

                for (int j = 0; j < this.transform.childCount; j++)
                {
                    // Children more than 12.5 units behind the player are destroyed.
                    if (this.transform.GetChild(j).position.x + 12.5f < player.position.x)
                    {
                        Destroy(this.transform.GetChild(j).gameObject);
                    }
                }
            }
        }
    }

    IEnumerator EnterVerticalMode()
    {
        yield return new WaitForSeconds(0.25f);
        points++;
        // Enters vertical mode once score exceeds 5, or leaves it if already vertical.
        if (FindObjectOfType<ScoreController>().score > 5 && !FindObjectOfType<PlayerController>().verticalPlay)
        {
            FindObjectOfType<VerticalPlayingController>().OnVerticalModeEnter();
        }
        else if(FindObjectOfType<PlayerController>().verticalPlay)
        {
            FindObjectOfType<VerticalPlayingController>().OnVerticalModeExit();
        }
    }
}
