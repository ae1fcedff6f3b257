using UnityEngine;

/// <summary>
/// Follows the player's x while a round is playing and turns a quarter about z in vertical play.
/// </summary>
public class CameraController : MonoBehaviour {

    void LateUpdate () {
        PlayerController playerController = FindObjectOfType<PlayerController>();
        if (playerController.isPlaying && playerController.player != null)
        {
            transform.position = new Vector3(playerController.player.position.x, transform.position.y, transform.position.z);
        }
    }

    public void OnVerticalPlayEnter () {
        transform.rotation = Quaternion.Euler(0f, 0f, 90f);
    }

    public void OnVerticalPlayExit () {
        transform.rotation = Quaternion.identity;
    }
}
