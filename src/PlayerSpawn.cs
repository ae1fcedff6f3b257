/*
 * Keeps only the child whose index matches the equipped player, destroying the others. It
 * activates that child and gives its transform to PlayerController. If the index is out of range,
 * every child is destroyed.
 */
using UnityEngine;

public class PlayerSpawn : MonoBehaviour {

    int playerIndex;
    PlayerController player;

    
    void Start () {
       
      
        player = GetComponent<PlayerController>();
       
        playerIndex = FindObjectOfType<GameControl>().currentlyEquippedPlayer;
        Debug.Log(playerIndex);
        for (int i = 0; i < transform.childCount; i++)
        {
            if(i != playerIndex)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
            else
            {
                
                transform.GetChild(i).gameObject.SetActive(true);
                FindObjectOfType<PlayerController>().player = transform.GetChild(i).transform;
            }
        }
    }


}
