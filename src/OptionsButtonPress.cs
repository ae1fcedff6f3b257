/*
 * Hooks the "OptionsButton" button, found by name, to reload scene index 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionsButtonPress : MonoBehaviour
{
    private Button btn;
    private bool listenerAdded;

    void Start()
    {
        btn = GameObject.Find("OptionsButton").GetComponent<Button>();
    }

    void Update()
    {
        // The flag limits AddListener to the first Update, after Start has found the button.
        if (listenerAdded)
            return;
        btn.onClick.AddListener(Options);
        listenerAdded = true;
    }

    void Options()
    {
        SceneManager.LoadScene(0);
    }
}
