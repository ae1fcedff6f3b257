/*
 * Runs the player from the title screen to death. Before play, Update drifts the start text
 * between random colours and waits for a jump press or a touch away from the options button. Once
 * playing, FixedUpdate moves the body each physics step, speeding up with distance, steering it
 * vertically and spinning it constantly. EndGame plays the crash sound, spawns death particles,
 * removes the player, may show an ad and reloads the scene. Start needs player already assigned,
 * as PlayerSpawn does, and other scripts read isPlaying and verticalPlay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class PlayerController : MonoBehaviour
{
    [HideInInspector]
    public Transform player;
    public AudioClip crashAudio;
    //How fast the player rotates.
    public float rotationSpeed = 5f;
    public float horizontalSpeed = 2.5f;
    public float verticalSpeed = 4.5f;
    public float acceleration = 10f;
    public Transform optionsButton;
    public GameObject storeManager;
    public GameObject playerDeathParticles;
    ParticleSystem particles;
    Color randomColor;
    public Text pressStartText;
    [HideInInspector]
    public bool canStart = true;
    [HideInInspector]
    public bool isPlaying;
    /// <summary>
    /// Update sets this once play begins, so physics movement only starts then. Nothing here clears
    /// it again, since the scene reloads on death.
    /// </summary>
    bool playFixedUpdate;
    public GameObject musicManager;
    bool moveRight;
    bool moveLeft;
    [HideInInspector]
	public bool verticalPlay;
    /// <summary>
    /// Vertical input kept in the range -1 to 1.
    /// </summary>
    float ymove;
    Rigidbody2D rb;
    Vector2 newPositionx;
    Vector2 newPositiony;
    Vector3 newRotation;
    public AudioSource audio;
    public GameObject audioObject;

    // Use this for initialization
    void Start()
    {
        isPlaying = false;
        playFixedUpdate = false;
        rb = player.GetComponent<Rigidbody2D>();
        rb.velocity = Vector2.zero;
        randomColor = pressStartText.color;
        particles = playerDeathParticles.GetComponent<ParticleSystem>();
    }

    void Update()
    {
        if (isPlaying)
        {
            playFixedUpdate = true;
        }
        else
        {
            BeforeStart();
        }

    }

    void FixedUpdate()
    {
        //If the player can move, move
        if (playFixedUpdate)
        {
            Movement();
            PositionCheck();
        }
    }


    void BeforeStart()
    {
        // When the text reaches its target colour, a new random target is picked, so the text
        // keeps drifting between colours until play starts.
        if (pressStartText.color != randomColor)
        {
            pressStartText.color = Color.Lerp(pressStartText.color, randomColor, 0.05f);
        }
        else
        {
            randomColor = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
        }

        if (Input.GetButtonDown("Jump") && canStart == true)
        {
            isPlaying = true;
            storeManager.SetActive(false);
            //Fades out the start text
            StartCoroutine(FadeStartText());
        }
        // A touch starts play only if it lands more than one world unit from the options button,
        // so tapping that button does not start a run. Each qualifying touch starts its own fade.
        if (Input.touchCount > 0 && canStart == true)
        {

            foreach (Touch t in Input.touches)
            {

                if (Vector2.Distance(optionsButton.position, Camera.main.ScreenToWorldPoint(t.position)) > 1)
                {
                    isPlaying = true;
                    storeManager.SetActive(false);
                    StartCoroutine(FadeStartText());
                }
            }
        }

    }


    IEnumerator FadeStartText()
    {
        pressStartText.CrossFadeColor(new Color32(0, 0, 0, 0), 0.5f, false, true);
        yield return null;
    }

    void Movement()
    {
   
        if (player!=null)
        {
            // Speed grows with distance: at x = 200 it is 4 + 2 = 6. Once it reaches 10 it is held
            // there. While x is at or below 0, the Inspector value stays.
            if (horizontalSpeed < 10) {                
                if (player.position.x > 0)
                {
                    horizontalSpeed = 4f + player.position.x/100;
                }
            }
            else
            {
                horizontalSpeed = 10f;
            }
            if (verticalPlay == false)
            {
                // In normal mode, holding jump or touching ramps ymove up and releasing ramps it
                // down. With acceleration 10 and a 0.02 s step, going from 0 to 1 takes 5 steps.
                if (Input.GetButton("Jump") || Input.touchCount > 0)
                {


                    ymove += Time.fixedDeltaTime * acceleration;
                    if (ymove > 1f)
                    { ymove = 1f; }
                }
                else
                {
                    ymove -= Time.fixedDeltaTime * acceleration;
                    if (ymove < -1f)
                    { ymove = -1f; }
                }
            }
            else
            {
                // In vertical mode, a keyboard axis sets ymove directly. Touches above the
                // camera's centre steer through MoveRight and touches below through MoveLeft. Both
                // flags stay set until all input stops, so once moveRight is set it wins over
                // later lower touches.
                if (Input.GetAxisRaw("Horizontal") != 0 || Input.touchCount > 0) 
                {
                    if (Input.touchCount == 0 && Input.GetAxisRaw("Horizontal") != 0)
                    {
                        ymove = Input.GetAxis("Horizontal");
                    }
                    else
                    {
                        for (int i = 0; i < Input.touches.Length; i++)
                        {
                            Vector3 touchPosition = Camera.main.ScreenToWorldPoint(Input.touches[i].position);
                            if (touchPosition.y > Camera.main.transform.position.y)
                            {
                                moveRight = true;

                            }
                            else if (touchPosition.y < Camera.main.transform.position.y)
                            {
                                moveLeft = true;
                            }
                        }
                        if (moveRight == true)
                        {
                            MoveRight();

                        }
                        else if (moveLeft == true)
                        {
                            MoveLeft();
                        }

                    }
                }
                else
                {
                    moveLeft = false;
                    moveRight = false;
                }
            }

            // Inside FixedUpdate, Time.deltaTime reports the fixed step.
            newPositionx = Vector2.right * horizontalSpeed * Time.deltaTime;
            // When ymove is exactly zero, newPositiony keeps the value from the previous step.
            if (ymove != 0)
            {
                newPositiony = ymove * Vector2.up * verticalSpeed * Time.deltaTime;
            }
   
            PerformMovement();
            RotateConstantly();
        }
    }

    void MoveRight()
    {
        ymove += Time.fixedDeltaTime * acceleration;
        if (ymove > 1f)
        { ymove = 1f; }
        Debug.Log(ymove);
    }
    void MoveLeft()
    {
        ymove += Time.fixedDeltaTime * acceleration * -1f;
        if (ymove < -1f)
        { ymove = -1f; }
        Debug.Log(ymove);
    }


    void PerformMovement()
    {

        Vector2 newPosition = rb.position + newPositionx + newPositiony;
        rb.MovePosition(newPosition);


    }

    void RotateConstantly()
    {
        // The angle keeps accumulating. With rotationSpeed 5 it grows 50 degrees per second and is
        // applied negated, giving a clockwise spin.
        newRotation.z += Time.deltaTime * 10 * rotationSpeed;
        player.rotation = Quaternion.Euler(-newRotation);
    }




    /// <summary>
    /// The player's position is copied before the player object is destroyed. The camera then moves
    /// a quarter of the way toward that position, with z forced to -10 so it stays in front of the
    /// scene. After 0.8 s, if ads are enabled, a roll of 0 or 1 shows an ad half the time. Then the
    /// camera is reset and the scene reloaded.
    /// </summary>
    public IEnumerator EndGame()
    {
        audioObject.transform.position = player.position;
        audio = audioObject.GetComponent<AudioSource>();
        audio.clip = crashAudio;
        audio.pitch = Random.Range(0.8f, 0.95f);
        audio.Play();
        
        // The prefab field is overwritten with the spawned instance, so the Destroy at the end
        // removes that instance.
        playerDeathParticles = Instantiate(playerDeathParticles, new Vector3(player.position.x, player.position.y, player.position.z), Quaternion.identity);
        Vector3 previousPlayerPos = player.position;
		Destroy(player.gameObject);
        previousPlayerPos.z = -10f;
        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, previousPlayerPos, 0.25f);
        yield return new WaitForSeconds(0.8f);
        if (FindObjectOfType<GameControl>().disableAds == false)
        {
            int randomNum = Random.Range(0, 2);
            if (randomNum == 1)
            {

                AdvertismentManager.ShowAd();
            }
        }
        Camera.main.transform.position = new Vector3(0f, 0f, -10f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        Destroy(playerDeathParticles);
    }

    void PositionCheck()
    {
      
        if (player != null)
        {
            // Going beyond 7.5 units above or below y = 0 ends the run. Once the player has been
            // destroyed, the null check skips this test.
            if (Mathf.Abs(player.position.y) > 7.5f)
            {
                StartCoroutine(EndGame());
            }

        }
    }
}
