/*
 * Drives the free-moving player. Arrow keys translate it, a recharging echo meter fires the light
 * pulse on Space, collisions cost stamina and trigger overlaps restore it. A collision plays a
 * sound and raises OnHit, to which RemoveStamina is subscribed in Awake. Unless the game is over,
 * it also runs HitMoment, which shows a hit sprite and then blinks the flying sprite until the
 * stasis window ends. At zero stamina the level's gameOver flag is set and the collider disabled.
 * DeathFallAnimation then drops the player, opens the game-over screen and sets the world speed to
 * zero.
 */
using System.Collections;
using UnityEngine;


public class FreeCharacterControll : MonoBehaviour
{
    public static FreeCharacterControll instance;

    public float movementSpeed;
    public float deathFallSpeed;

    public Animator vampiroAnim;
    public GameObject onHitSprite;
    public GameObject onDeathSprite;
    public GameObject flyingSprite;

    public float hitTime;
    public float stasisTime;
    public float timeBetweenStasis;
    public float gameOverTime;
    float auxStasisTime;
    float auxBetweenStasis;
    float auxGameOverTime;

    /// <summary>
    /// True from a collision until HitMoment's stasis window ends. While it is true,
    /// OnCollisionEnter2D does nothing, so the player cannot lose stamina twice in one window.
    /// </summary>
    bool hitted;

    public int stamina = 3;

    public CanvasGroup gameOverScreen;

    public float rechargeEcoSpeed;

    
    public delegate void CharacterDelegate();
    public event CharacterDelegate OnHit;
    public event CharacterDelegate OnGameOver;
    public event CharacterDelegate OnHeal;

    //Audio sources
    public AudioSource[] audios;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        // Sounds are picked by component order: index 0 plays for the echo, 1 for a hit and 2 for
        // death.
        audios = GetComponents<AudioSource>();

        onHitSprite.SetActive(false);
        onDeathSprite.SetActive(false);

        // Subscribed in Awake, ahead of the interface's handler, so stamina is already decremented
        // when other OnHit listeners read it.
        OnHit += RemoveStamina;
    }

    void RemoveStamina()
    {
        stamina--;
        // The gameOver check keeps the death sequence from starting twice. With the default of 3,
        // the third hit brings stamina to 0 and starts it.
        if(stamina == 0 && !LevelControll.instance.gameOver)
        {
            flyingSprite.SetActive(false);
            onDeathSprite.SetActive(true);
            LevelControll.instance.gameOver = true;
            GetComponent<CircleCollider2D>().enabled = false;
            
            // Deadline for the fall: DeathFallAnimation keeps moving the player down until
            // Time.time passes it.
            auxGameOverTime = Time.time + gameOverTime;

            audios[2].PlayOneShot(audios[2].clip);

            StartCoroutine(DeathFallAnimation());

        }
    }

    IEnumerator DeathFallAnimation()
    {
        while(Time.time <= auxGameOverTime)
        {
            // Moves down deathFallSpeed per frame, so the distance fallen depends on how many
            // frames fit into gameOverTime.
            transform.position = new Vector3(transform.position.x, transform.position.y - deathFallSpeed, 0f);

            yield return null;
        }

        print("Open GameOver Window");
        GameOverScreen.instance.OpenGameOver();
        LevelControll.instance.worldSpeed = 0f;

    }

    /// <summary>
    /// Any trigger overlap counts as a pickup: the other object is destroyed, one stamina is added,
    /// and then OnHeal listeners run.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(collision.gameObject);
        stamina += 1;
        if (OnHeal !=null)
        {
            OnHeal();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {

        if (!hitted)
        {
            audios[1].PlayOneShot(audios[1].clip);

            if (OnHit != null)
            {
                OnHit();
            }

            auxStasisTime = Time.time + stasisTime;
            hitted = true;
            if (!LevelControll.instance.gameOver)
            {
                StartCoroutine(HitMoment());
            }
        }
    }

    IEnumerator HitMoment()
    {
        onHitSprite.SetActive(true);
        flyingSprite.SetActive(false);
        yield return new WaitForSeconds(hitTime);

        onHitSprite.SetActive(false);
        flyingSprite.SetActive(true);

        // Both timers restart after the hit sprite, so the blinking window is measured from when
        // the flying sprite returns.
        auxStasisTime = Time.time + stasisTime;
        auxBetweenStasis = Time.time + timeBetweenStasis;

        // Toggles flyingSprite every timeBetweenStasis seconds until auxStasisTime, then shows it
        // and clears hitted. For example, stasisTime 2 and timeBetweenStasis 0.2 give about ten
        // toggles.
        while (hitted)
        {
            if (Time.time <= auxStasisTime)
            {
                if (Time.time >= auxBetweenStasis)
                {
                    if (flyingSprite.activeSelf == false)
                    {
                        flyingSprite.SetActive(true);
                        auxBetweenStasis = Time.time + timeBetweenStasis;
                    }

                    else if (flyingSprite.activeSelf == true)
                    {
                        flyingSprite.SetActive(false);
                        auxBetweenStasis = Time.time + timeBetweenStasis;
                    }
                }
            }
            else
            {
                hitted = false;
                flyingSprite.SetActive(true);
            }
            yield return null;
        }

        


    }

    // Update is called once per frame
    void Update()
    {
        
        //Player Movement

        if ( !LevelControll.instance.gameOver)
        {
            // Movement uses a fixed step per frame held, with no deltaTime, and is skipped
            // entirely once the level reports game over.
            if (Input.GetKey(KeyCode.UpArrow) )
            {
                transform.Translate(0, movementSpeed, 0);

                //Update Vampire Animation
                vampiroAnim.SetBool("IsGoingUp", true);
            }
            else if (Input.GetKeyUp(KeyCode.UpArrow))
            {
                vampiroAnim.SetBool("IsGoingUp", false);
            }

            if (Input.GetKey(KeyCode.DownArrow) )
            {
                //Update Vampire Animation
                vampiroAnim.SetBool("IsGoingDown", true);
                transform.Translate(0, -movementSpeed, 0);
            }

            else if (Input.GetKeyUp(KeyCode.DownArrow))
            {
                vampiroAnim.SetBool("IsGoingDown", false);
            }

            if (Input.GetKey(KeyCode.LeftArrow) )
            {
                transform.Translate(-movementSpeed, 0, 0);
            }

            if (Input.GetKey(KeyCode.RightArrow) )
            {
                transform.Translate(movementSpeed, 0, 0);
            }

            //Echo Mechanic
            InterfazeControll.instance.barScrollRange += rechargeEcoSpeed;
            // The meter refills by rechargeEcoSpeed every frame and is capped at 1. Space fires
            // the echo only when the meter is full and then empties it.
            if(InterfazeControll.instance.barScrollRange > 1.0f)
            {
                InterfazeControll.instance.barScrollRange = 1.0f;
            }

            if (Input.GetKeyDown(KeyCode.Space) && InterfazeControll.instance.barScrollRange >=1.0f)
            {
                LightControll.StartEcho();
                audios[0].PlayOneShot(audios[0].clip);
                InterfazeControll.instance.barScrollRange = 0f;
            }

        }
        
    }
}
