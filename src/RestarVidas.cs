using UnityEngine;

/// <summary>
/// Holds a reference only and has no behaviour.
/// </summary>
public class RestarVidas : MonoBehaviour
{
    public GameObject Vida;//Referencia al GameObject que queremos eliminar de la pila

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
