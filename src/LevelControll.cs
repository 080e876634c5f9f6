using UnityEngine;

/// <summary>
/// Level of the free-movement mode. It carries its children, the obstacles and heal pickups,
/// left at worldSpeed per second; the player reaches it through instance.
/// </summary>
public class LevelControll : MonoBehaviour
{
    public static LevelControll instance;

    public bool gameOver;
    public float worldSpeed;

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
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.left * worldSpeed * Time.deltaTime);
    }
}
