using UnityEngine;

/// <summary>
/// Holds the equipped player and background and the scores across scene loads; the copy that a
/// later scene brings removes itself.
/// </summary>
public class GameControl : MonoBehaviour {

    public int currentlyEquippedPlayer;
    public int currentlyEquippedBackground;
    public int highScore;
    [HideInInspector]
    public int currentScore;
    public bool disableAds;

    void Awake () {
        if (FindObjectOfType<GameControl>() != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    void Update () {
        if (currentScore > highScore)
        {
            highScore = currentScore;
        }
    }
}
