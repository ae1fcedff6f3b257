/*
 * Makes a pillar react when the player hits it. It starts the player's end-of-game coroutine, then
 * turns the pillar's body dynamic and knocks it away from the impact. In normal play the pillar
 * falls with gravity; in vertical play gravity is off.
 */
using UnityEngine;

public class PillarManager : MonoBehaviour {

    Rigidbody2D rb;
    Transform player;
    
    void Start()
    {
     
        player = FindObjectOfType<PlayerController>().player;
        rb = GetComponent<Rigidbody2D>();
    }


	void OnCollisionEnter2D (Collision2D col) {

        if (col.gameObject.CompareTag("Player"))
        {
           
            StartCoroutine(FindObjectOfType<PlayerController>().EndGame());
            rb.bodyType = RigidbodyType2D.Dynamic;
            
            float force;
           
            if (FindObjectOfType<PlayerController>().verticalPlay == false)
            {
                force = 1000f;
                rb.gravityScale = 1f;
                
            }
            else
            {
                force = 2500f;
                rb.gravityScale = 0f;
            }
            // The force points against the relative velocity and is scaled by frame time. The
            // torque's sign follows which side of y = 0 the pillar is on, so pillars above and
            // below spin opposite ways.
            rb.AddForce(-col.relativeVelocity * Time.deltaTime * force);
            rb.AddTorque(System.Math.Sign(transform.position.y) * -col.relativeVelocity.x * Time.deltaTime * force * 4);
        }

    }

    void Update ()
    {
        
    }

}
