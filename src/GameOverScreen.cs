/*
 * Shows the game-over menu. OpenGameOver activates the object, whose OnEnable fades the
 * CanvasGroup in and then enables selection. Left and Right cycle an index over
 * selectionPositions, and the arrow follows that index every frame. Enter on the first entry fades
 * in the eye glow, waits two seconds and asks the curtain to load build index 1. Enter on the
 * second entry loads build index 0 at once. Both choices clear interactive, so a choice is taken
 * only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverScreen : MonoBehaviour
{
    public static GameOverScreen instance;

    public float fadeSpeed;

    public Transform[] selectionPositions;
    public Transform selectArrow;
    public float positionOffset;

    public Image eyeGlow;
    public float glowSpeed;

    int count = 0;
    

    CanvasGroup group;
    bool interactive;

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

        group = GetComponent<CanvasGroup>();
        group.alpha = 0;
        eyeGlow.color = new Color(1, 1, 1, 0);
        // Deactivating here, inside Awake, means the fade-in starts only when OpenGameOver
        // reactivates the object.
        group.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        StartCoroutine(AppearAnimation());
    }


    public void OpenGameOver()
    {
        gameObject.SetActive(true);
    }


    IEnumerator AppearAnimation() {
        // fadeSpeed is added per frame, and alpha snaps to 1 once it reaches 0.9. At 0.1 per
        // frame, that takes about 9 frames.
        while (group.alpha < 0.9f)
        {
            group.alpha += fadeSpeed;

            if (group.alpha >= 0.9f)
            {
                group.alpha = 1;
            }

            yield return null;
        }

        interactive = true;

    }

    IEnumerator EyeFade()
    {
        while (eyeGlow.color.a < 0.9)
        {
            eyeGlow.color = new Color(1, 1, 1, eyeGlow.color.a + glowSpeed);

            if (eyeGlow.color.a >= 0.9)
            {
                eyeGlow.color = new Color(1, 1, 1, 1);

            }

            yield return null;
        }
        print("fade done");
        yield return new WaitForSeconds(2) ;

        CurtainControll.instance.StartCurtain(1);

    }
    // Update is called once per frame
    void Update()
    {
        if (interactive)
        {
            //MOVEMENT
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                count++;
                // Wraps at both ends: with three positions, Right from 2 gives 0 and Left from 0
                // gives 2.
                if (count == selectionPositions.Length)
                {
                    count = 0;
                }
            }

            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                count--;
                if (count < 0)
                {
                    count = selectionPositions.Length - 1;
                }
            }

            //SELECT
            if (Input.GetKeyDown(KeyCode.Return) && count == 0)
            {
                interactive = false;
                StartCoroutine(EyeFade());
            }

            if (Input.GetKeyDown(KeyCode.Return) && count == 1)
            {
                interactive = false;
                CurtainControll.instance.StartCurtain(0);
            }
        }



        // Runs even when not interactive, so the arrow stays beside the chosen entry, shifted
        // horizontally by positionOffset.
        selectArrow.position = new Vector3(selectionPositions[count].position.x + positionOffset, selectionPositions[count].position.y, selectionPositions[count].position.z);
    }
}
