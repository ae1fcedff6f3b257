/*
 * Shows the score on this object's Text. Each frame it derives the score from the obstacle
 * spawner's points and shows it while playing, or the stored high score otherwise, then passes the
 * score to GameControl. When the score rises, it picks a new target colour for the text and
 * recolours the pillars.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScoreController : MonoBehaviour {

    Text scoreUI;
    public Text coinCountUI;
	[HideInInspector]
	public int score;
    PillarController pillar;
    Color newColor;
    bool addPoint = true;


    // Use this for initialization
    void Start () {
        pillar = FindObjectOfType<PillarController>();
        scoreUI = GetComponent<Text>();
        newColor = scoreUI.color;

	}
	
	// Update is called once per frame
	void Update () {
        
        StartCoroutine(ColorChange());
        // The score is points divided by 7 in whole numbers: 7 to 13 give 1 and 14 gives 2. At
        // exactly 5 points, a one-time bonus of 2 raises points to 7, so the first point arrives
        // at 5.
        if (FindObjectOfType<ObsticleSpawning> ().points >= 7) {
			score = FindObjectOfType<ObsticleSpawning> ().points/7;
		} else if (FindObjectOfType<ObsticleSpawning> ().points == 5 && addPoint == true)
        {
            addPoint = false;
            FindObjectOfType<ObsticleSpawning>().points+=2;
        }

        if (FindObjectOfType<PlayerController>().isPlaying)
        {
            scoreUI.text = score.ToString();
        }

        else
        {
            scoreUI.text = "Highscore: " + FindObjectOfType<GameControl>().highScore.ToString() ;
        }

        if(FindObjectOfType<PlayerController>().verticalPlay == true)
        {
            FindObjectOfType<CameraController>().OnVerticalPlayEnter();
        }
        
        LerpColor(scoreUI);
        FindObjectOfType<GameControl>().currentScore = score;
	}

    /// <summary>
    /// Records the score, waits one frame, then compares. Because a coroutine starts every frame, a
    /// rise in any frame triggers a colour change.
    /// </summary>
    IEnumerator ColorChange()
    {
        int previousFrameScore = score;
        yield return 1;

        if (previousFrameScore < score)
        {
            newColor = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
            pillar.ColorChange();
            yield return 0;

        }
        yield return null;
    }

    void LerpColor(Text scoreUI)
    {
        if (scoreUI.color != newColor)
        {
            scoreUI.color = Color.Lerp(scoreUI.color, newColor, 0.05f);
        }
    }

    
}
