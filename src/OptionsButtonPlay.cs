/*
 * Toggles an options panel from a sprite button while no game is running, swapping the button
 * sprite and hiding or restoring the listed UI texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsButtonPlay : MonoBehaviour
{
    bool isOpened;

    public Sprite backButton;
    public Sprite optionsButton;

    SpriteRenderer currentSprite;

    public OptionsMenuManager options;
    public StoreManager store;

    public Text[] ui;

    void Start()
    {
        currentSprite = GetComponent<SpriteRenderer>();
    }

    private void OnMouseUp()
    {
        // Clicks are ignored during play.
        if (!FindObjectOfType<PlayerController>().isPlaying)
        {
            if (!isOpened)
                OnOptionsEnter();
            else
                OnOptionsExit();
        }
    }

    private void OnOptionsEnter()
    {
        // Blocks starting a run while options are open; exit restores it.
        FindObjectOfType<PlayerController>().canStart = false;
        isOpened = true;
        options.gameObject.SetActive(true);
        currentSprite.sprite = backButton;
        Debug.Log("Entering: Options");

        for (int i = 0; i < ui.Length; i++)
        {
            ui[i].gameObject.SetActive(false);
        }
    }

    private void OnOptionsExit()
    {
        FindObjectOfType<PlayerController>().canStart = true;
        isOpened = false;
        options.gameObject.SetActive(false);
        // Exiting also runs the store's camera-return coroutine.
        StartCoroutine(store.MoveCameraBack());
        currentSprite.sprite = optionsButton;
        Debug.Log("Exiting: Options");

        for (int i = 0; i < ui.Length; i++)
        {
            ui[i].gameObject.SetActive(true);
        }
    }
}
