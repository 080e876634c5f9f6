using System;
using UnityEngine;
using UnityEngine.UI;

public class wolrdMov : MonoBehaviour
{
	private void Start()
	{
		base.Invoke("CrearObstaculo", 1f);
		base.Invoke("CrearBonus", this.velocBonus);
	}

	private void Update()
	{
		if (!GameOver.muerte)
		{
			base.gameObject.transform.Translate(Vector3.left * this.veloc * Time.deltaTime);
			Rect uvRect = this.fondo.uvRect;
			uvRect.x += this.velocFondo * Time.deltaTime;
			this.fondo.uvRect = uvRect;
		}
	}

	public void CrearBonus()
	{
		if (!GameOver.muerte)
		{
			int carril = UnityEngine.Random.Range(0, 5);
			Debug.Log(carril);
			Vector3 position = new Vector3(this.posicionador.transform.position.x, this.posiciones[carril].transform.position.y, this.posicionador.transform.position.z);
			UnityEngine.Object.Instantiate<GameObject>(this.bonus, position, this.bonus.transform.rotation);
			base.Invoke("CrearBonus", this.velocBonus);
		}
	}

	public void CrearObstaculo()
	{
		if (!GameOver.muerte)
		{
			int carril = 0;
			float desplazamientoY = 0f;
			int obstaculo = UnityEngine.Random.Range(0, this.obstaculos.Length);
			if (this.obstaculos[obstaculo].name.Equals("ObstacAbajo1"))
			{
				carril = UnityEngine.Random.Range(3, 5);
			}
			else if (this.obstaculos[obstaculo].name.Equals("Ghostbullet"))
			{
				carril = UnityEngine.Random.Range(0, 5);
			}
			else if (this.obstaculos[obstaculo].name.Equals("gargolin"))
			{
				carril = 3;
				desplazamientoY = -1.2f;
			}
			else if (this.obstaculos[obstaculo].name.Equals("gargolinPequeño"))
			{
				carril = UnityEngine.Random.Range(1, 3);
			}
			Vector3 position = new Vector3(this.posicionador.transform.position.x, this.posiciones[carril].transform.position.y + desplazamientoY, this.posicionador.transform.position.z);
			UnityEngine.Object.Instantiate<GameObject>(this.obstaculos[obstaculo], position, this.obstaculos[obstaculo].transform.rotation);
			base.Invoke("CrearObstaculo", this.velocObstac);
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
