/*
 * Controls a lane-based player that shares elapsed time and a death flag through the static
 * GameOver class, which the obstacle mover and timer also read. Up/W and Down/S step a clamped
 * index over posiciones, and the player glides toward that point each frame. Space spends the
 * echo: the fill of imagenEco drains through self-rescheduling Invoke calls and then refills
 * before Space works again. Obstacle triggers remove a life and briefly swap the visible vampire
 * object, and a bonus adds 20 seconds. At zero lives the death flag is set and the player sinks.
 */
using UnityEngine;
using UnityEngine.UI;


public static class GameOver
{
    public static float time;
    public static bool muerte = false;
}

public class MovBasic : MonoBehaviour
{

    public Animator miAnimator;
    public Image imagenEco;

    public GameObject[] posiciones;

    public float veloc;

    public string dondEstoy;

    public GameObject[] vidas;
    public Sprite vidaPerdida;

    private bool ecoEstaGastado;

    public Light eco;
    public float velEco;

    public GameObject[] misVampiros;
    private bool upOrDown;
    public int iterador = 2;
    public float ecoVelBajada = 0.01f;
    public float ecoVelSubida = 0.01f;
    public int numVidas = 3;
    public float normalizPlayerTime = 2;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!GameOver.muerte)
        {
            if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
            {
                iterador--;
                // Clamped rather than wrapped, so with three positions Up from 0 stays at 0.
                iterador = Mathf.Clamp(iterador, 0, posiciones.Length - 1);
                miAnimator.SetBool("IsGoingUp", true);
                miAnimator.SetBool("IsGoingDown", false);



                upOrDown = true;
            }
            else if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
            {
                iterador++;
                iterador = Mathf.Clamp(iterador, 0, posiciones.Length - 1);
                miAnimator.SetBool("IsGoingDown", true);
                miAnimator.SetBool("IsGoingUp", false);

                upOrDown = false;
            }

            // Within a squared distance of 0.005, about 0.07 units, the player counts as arrived
            // and the current direction's animation flag is cleared.
            if ((transform.position - posiciones[iterador].transform.position).sqrMagnitude > 0.005f)
            {
                transform.Translate((posiciones[iterador].transform.position - transform.position).normalized * veloc * Time.deltaTime);
            }
            else
            {
                if (upOrDown)
                {
                    miAnimator.SetBool("IsGoingUp", false);
                }
                else
                {
                    miAnimator.SetBool("IsGoingDown", false);
                }
            }

            if (Input.GetKeyDown(KeyCode.Space) && !ecoEstaGastado)
            {
                GastarEco();
            }
        }
        else if (gameObject.transform.position.y >= -6)
        {
            gameObject.transform.Translate(Vector3.down * Time.deltaTime);
        }

    }

    public void GastarEco()
    {

        // Only the first call of a spend starts the light pulse; later self-invoked calls only
        // drain the bar.
        if (!ecoEstaGastado)
        {
            ecoEstaGastado = true;
            Debug.Log(ecoEstaGastado);
            LightControll.StartEcho();
        }

        // Each step removes ecoVelBajada. At 0.01, a full bar needs about 96 steps to drop below
        // 0.05, after which RenovarEco refills it the same way to above 0.95.
        if (imagenEco.fillAmount < 0.05f)
        {
            Invoke("RenovarEco", 0.01f);
        }
        else
        {
            imagenEco.fillAmount -= ecoVelBajada;
            Invoke("GastarEco", 0.01f);
        }
    }

    public void RenovarEco()
    {
        if (imagenEco.fillAmount <= 0.95f)
        {
            imagenEco.fillAmount += ecoVelSubida;
            Invoke("RenovarEco", 0.01f);
        }
        else
        {
            ecoEstaGastado = false;
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Colision");
        // numVidas is checked before indexing vidas, so hits at zero lives change nothing. With 3
        // lives, the first hit greys vidas[2].
        if (other.tag.Equals("obstaculo") && numVidas > 0)
        {
            vidas[numVidas - 1].GetComponent<Image>().sprite = vidaPerdida;
            numVidas--;

            if (!GameOver.muerte)
            {
                misVampiros[1].SetActive(false);
                misVampiros[0].SetActive(false);
                misVampiros[2].SetActive(true);
                Invoke("NormalizePlayer", normalizPlayerTime);
            }


        }
        else if (other.tag.Equals("bonus"))
        {
            GameOver.time += 20;
        }

        // Checked after every trigger, so the hit that takes the last life shows misVampiros[1]
        // and sets muerte. Setting muerte stops movement, obstacles and the timer.
        if (numVidas == 0)
        {
            GameOver.muerte = true;
            misVampiros[1].SetActive(true);
            misVampiros[0].SetActive(false);
            misVampiros[2].SetActive(false);
        }
    }


    /// <summary>
    /// Runs normalizPlayerTime seconds after a hit, and does not restore the normal sprite if death
    /// came in the meantime.
    /// </summary>
    public void NormalizePlayer()
    {
        if (!GameOver.muerte)
        {
            misVampiros[1].SetActive(false);
            misVampiros[0].SetActive(true);
            misVampiros[2].SetActive(false);
        }
    }
}
