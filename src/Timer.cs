/*
 * Adds frame time to the shared GameOver.time and shows it as whole seconds, stopping once muerte
 * is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public Text timeText;

    // Update is called once per frame
    public void Update()
    {
        if (!GameOver.muerte)
        {
            GameOver.time += Time.deltaTime;

            timeText.text = GameOver.time.ToString("f0");
        }
    }
}
