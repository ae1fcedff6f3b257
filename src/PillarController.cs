using UnityEngine;

[RequireComponent(typeof(ObsticleSpawning))]
public class PillarController : MonoBehaviour {

    Color newColor;
  
    ObsticleSpawning os;
    SpriteRenderer osSprite;
    ScoreController score;


    // Use this for initialization
    void Start () {
        os = GetComponent<ObsticleSpawning>();
        score = FindObjectOfType<ScoreController>();
        osSprite = os.pillarPrefab.GetComponent<SpriteRenderer>();
        osSprite.color = Color.white;
        
        
    }

    /// <summary>
    /// Only recolors once the score passes 2, so the first pillars keep the white set in Start.
    /// </summary>
    public void ColorChange () {
        
        if (score.score > 2)
        {
            newColor = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
            // Divided by a tenth of the score: from 3 to 9 the alpha rises above 1; at 20 it is
            // halved.
            newColor.a /= FindObjectOfType<ScoreController>().score / 10f;
            osSprite.color = newColor;
        }

    }
    	
}
