using UnityEngine;

/// <summary>
/// Slides left at velocMov per second while alive and is destroyed after tiempoVida seconds.
/// </summary>
public class MoverObstaculo : MonoBehaviour
{

    public float tiempoVida;
    public float velocMov = 100f;

    // Use this for initialization
    public void Start()
    {
        // The lifetime keeps counting even while movement is paused by death.
        Destroy(gameObject, tiempoVida);
    }

    // Update is called once per frame
    public void Update()
    {
        if (!GameOver.muerte)
        {
            gameObject.transform.position += Vector3.left * velocMov * Time.deltaTime;
        }
    }
}
