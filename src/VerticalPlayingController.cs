/*
 * Switches vertical play on or off by chance and keeps the camera in step. Each enter or exit call
 * flips verticalPlay only on a roll of 20 out of 0 to 39, a 1-in-40 chance. After that flip,
 * Update calls the camera's matching enter or exit method every frame.
 */
using UnityEngine;

public class VerticalPlayingController : MonoBehaviour {

    bool rotateCamera;
    bool isVertical;


    public void OnVerticalModeEnter()
    {
        int randomNum = Random.Range(0, 40);
        if (randomNum == 20)
        {
            rotateCamera = true;
            FindObjectOfType<PlayerController>().verticalPlay = true;
        }
    }

    public void OnVerticalModeExit()
    {
        int randomNum = Random.Range(0, 40);
        if (randomNum == 20)
        {
            rotateCamera = true;
            FindObjectOfType<PlayerController>().verticalPlay = false;
        }
    }

    void Update()
    {
        if (FindObjectOfType<PlayerController>().verticalPlay)
        {
            isVertical = true;
            if (rotateCamera )
            {
                FindObjectOfType<CameraController>().OnVerticalPlayEnter();
            }
        }

        else
        {
            isVertical = false;
            // Once rotateCamera is set, nothing here clears it, so the camera call repeats on
            // every frame.
            if (rotateCamera)
            {
                FindObjectOfType<CameraController>().OnVerticalPlayExit();
            }
        }
    }

}
