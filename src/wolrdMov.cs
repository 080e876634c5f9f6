/*
 * Scrolls this object left each frame and pans the background image's UV offset, while two
 * self-rescheduling Invoke timers spawn obstacles and bonuses at the spawn point's x and z and a
 * lane's y. When GameOver.muerte is true, scrolling pauses and a timer that fires then does not
 * reschedule, so spawning stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class wolrdMov : MonoBehaviour
{
	private void Start()
	{
		Invoke("CrearObstaculo", 1f);
		// The first bonus waits velocBonus seconds and the first obstacle waits one second.
		Invoke("CrearBonus", velocBonus);
	}

	private void Update()
	{
		if (!GameOver.muerte)
		{
			gameObject.transform.Translate(Vector3.left * veloc * Time.deltaTime);
			Rect uvRect = fondo.uvRect;
			uvRect.x += velocFondo * Time.deltaTime;
			fondo.uvRect = uvRect;
		}
	}

	public void CrearBonus()
	{
		if (!GameOver.muerte)
		{
			// The integer Random.Range excludes its upper bound, so the lane is 0 to 4 and
			// posiciones needs five entries.
			int carril = Random.Range(0, 5);
			Debug.Log(carril);
			Vector3 position = new Vector3(posicionador.transform.position.x, posiciones[carril].transform.position.y, posicionador.transform.position.z);
			Instantiate(bonus, position, bonus.transform.rotation);
			Invoke("CrearBonus", velocBonus);
		}
	}

	public void CrearObstaculo()
	{
		if (!GameOver.muerte)
		{
			int carril = 0;
			float desplazamientoY = 0f;
			int obstaculo = Random.Range(0, obstaculos.Length);
			// The prefab's name picks its lane; an unmatched name keeps lane 0.
			if (obstaculos[obstaculo].name.Equals("ObstacAbajo1"))
			{
				carril = Random.Range(3, 5);
			}
			else if (obstaculos[obstaculo].name.Equals("Ghostbullet"))
			{
				carril = Random.Range(0, 5);
			}
			else if (obstaculos[obstaculo].name.Equals("gargolin"))
			{
				carril = 3;
				desplazamientoY = -1.2f;
			}
			else if (obstaculos[obstaculo].name.Equals("gargolinPequeño"))
			{
				// This gives lane 1 or 2.
				carril = Random.Range(1, 3);
			}
			Vector3 position = new Vector3(posicionador.transform.position.x, posiciones[carril].transform.position.y + desplazamientoY, posicionador.transform.position.z);
			Instantiate(obstaculos[obstaculo], position, obstaculos[obstaculo].transform.rotation);
			Invoke("CrearObstaculo", velocObstac);
		}
	}

	public GameObject[] posiciones;

	public GameObject[] obstaculos;

	public GameObject bonus;

	public GameObject posicionador;

	public GameObject miCanvas;

	public float velocObstac;

	public RawImage fondo;

	public float velocFondo;

	public float velocBonus;

	public float veloc = 100f;
}
