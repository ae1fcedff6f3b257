/*
 * Lets the player store's toggles choose the equipped player. On enable, the toggle at the
 * equipped index is switched on. Any toggle change writes the index of the toggle that is on back
 * to GameControl.
 */
using UnityEngine;
using UnityEngine.UI;



public class StorePlayerManager : MonoBehaviour {

    public Toggle[] toggles;
    ToggleGroup toggleGroup;
    Toggle current;

    void OnEnable()
    {
        Debug.Log(FindObjectOfType<GameControl>().currentlyEquippedPlayer);
        toggles[FindObjectOfType<GameControl>().currentlyEquippedPlayer].isOn = true;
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
            { current = toggles[i];
                FindObjectOfType<GameControl>().currentlyEquippedPlayer = i;
                
            }
        }
    }
}
