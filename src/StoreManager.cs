/*
 * Slides the camera between the game view and the store. The inStore flag, set by OnStoreEnter and
 * OnStoreExit, picks the target each physics step: camMoveAmount to the left while in the store,
 * the origin otherwise. MoveCamera eases the camera toward that target. The two buttons load the
 * background and player store scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoreManager : MonoBehaviour {

    public Button backgroundButton;
    public Button playerButton;
    public bool inStore;
    public CameraDirectionMovement camDir;
    public enum CameraDirectionMovement
    {
        Up,
        Down,
        Left
    }
    Text[] ui;
    public GameObject universalOptionsButton;
    SpriteRenderer optionsSprite;
    public OptionsButtonPlay options;

    public GameObject storeMenuUI;
    public GameObject optionsMenu;

    [Range(0.5f, 5f)]
    public float camMovementSpeed;
    [Range(2f, 25f)]
    public float camMoveAmount;
    public Vector3 newPosition;
    public Camera cam;
   

    // Use this for initialization
    void Start () {
        backgroundButton.onClick.AddListener(EnterBackgroundStore);
        playerButton.onClick.AddListener(EnterPlayerStore);
        optionsSprite = universalOptionsButton.GetComponent<SpriteRenderer>();

        // The target chosen from camDir is replaced by FixedUpdate on its first step, so while in
        // the store only the leftward offset is used.
        switch (camDir)
        {

            case CameraDirectionMovement.Up:
                newPosition = new Vector3(0, camMoveAmount, -10);
                break;
            case CameraDirectionMovement.Down:
                newPosition = new Vector3(0, -camMoveAmount, -10);
                break;
            case CameraDirectionMovement.Left:
                newPosition = new Vector3(-camMoveAmount, 0, -10);
                break;
        }


        ui = options.ui;
        // Hiding the options menu here means it starts closed whenever the scene loads.
        optionsMenu.SetActive(false);

    }

    void FixedUpdate()
    {
        
        if (inStore == true)
        {
            newPosition = new Vector3(-camMoveAmount, 0f, -10f);
        }
        else
        {
            newPosition = new Vector3(0f, 0f, -10f);
        }

        MoveCamera();
    }


    void MoveCamera()
    {
        if (cam.transform.position != newPosition)
        {
            
            // Each step covers a fraction of the remaining distance equal to speed times step.
            // With speed 2.5 and a 0.02 s step that is 5 percent, so the camera slows as it nears
            // the target.
            cam.transform.position = Vector3.Lerp(cam.transform.position, newPosition, camMovementSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// Callers can start the exit with StartCoroutine. The exit happens at once, and the coroutine
    /// ends on the next frame.
    /// </summary>
    public IEnumerator MoveCameraBack()
    {
        OnStoreExit();
        yield return null;
    }

    public void OnStoreEnter()
    {

        inStore = true;
        storeMenuUI.SetActive(true);
        universalOptionsButton.SetActive(true);
    }

    public void OnStoreExit()
    {

        inStore = false;
        Debug.Log("DISABLING");
        storeMenuUI.SetActive(false);
        universalOptionsButton.SetActive(true);
        // On exit, the options button shows the options object's back sprite.
        optionsSprite.sprite = options.backButton;
    }

    void EnterBackgroundStore()
    {
        SceneManager.LoadScene("Store_Background");
    }

    void EnterPlayerStore()
    {
        SceneManager.LoadScene("Store_Players");
    }


}
