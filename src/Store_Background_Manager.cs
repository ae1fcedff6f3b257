/*
 * Lets the background store's toggles choose the equipped background. On enable, the toggle at the
 * equipped index is switched on. Any toggle change writes the index of the toggle that is on back
 * to GameControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class Store_Background_Manager : MonoBehaviour {

    public Toggle[] toggles;
    ToggleGroup toggleGroup;
    Toggle current;

    void OnEnable()
    {
        Debug.Log(FindObjectOfType<GameControl>().currentlyEquippedBackground);
        // The stored background index must lie within the toggles array.
        toggles[FindObjectOfType<GameControl>().currentlyEquippedBackground].isOn = true;
    }

    // Use this for initialization
    void Start () {
        toggleGroup = GetComponent<ToggleGroup>();
        for (int i = 0; i < toggles.Length; i++)
        {
            toggleGroup.RegisterToggle(toggles[i]);
            toggles[i].onValueChanged.AddListener(onClick);
        }
    }

    void onClick(bool isOn)
    {
        // The bool argument is ignored and all toggles are rescanned. If several are on, the last
        // one wins.
        for (int i = 0; i < toggles.Length; i++)
        {
            if (toggles[i].isOn)
            {
                current = toggles[i];
                FindObjectOfType<GameControl>().currentlyEquippedBackground = i;
                
            }
        }
    }
}
