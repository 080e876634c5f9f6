/*
 * Runs the title menu. Up and Down cycle a wrapping index over the menu sprites, and each frame
 * the arrow is placed arrowOffset to the left of the chosen entry. Enter on entry 0 or 1 shows the
 * smoke, bat and castle fire, hides the vampire, and locks input. After three seconds it asks the
 * curtain to load build index 1 or 2. Enter on entry 2 quits the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuControll : MonoBehaviour
{
    public SpriteRenderer selectionArrow;
    public float arrowOffset;

    public SpriteRenderer[] menus;

    public GameObject vampire, smoke, bat, castleFire;

    int count = 0;
    public int sceneToLoad; 

    bool interactive = true;

    private void Awake()
    {
        smoke.SetActive(false);
        bat.SetActive(false);
        castleFire.SetActive(false);
    }

    /// <summary>
    /// Waits three seconds of scaled time, then hands the scene change to the persistent curtain.
    /// </summary>
    IEnumerator LoadLevel(int escenita)
    {
        yield return new WaitForSeconds(3f);
        CurtainControll.instance.StartCurtain(escenita);
    }
    // Update is called once per frame
    void Update()
    {
        //MOVE


        if(interactive)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                count--;
                if (count < 0)
                {
                    count = menus.Length - 1;
                }
            }

            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                count++;
                // Wraps at both ends: with three menus, Down from 2 gives 0 and Up from 0 gives 2.
                if (count >= menus.Length)
                {
                    count = 0;
                }
            }

            //ARROW
            selectionArrow.transform.position = menus[count].transform.position + Vector3.left * arrowOffset;


            //SELECT
            if (Input.GetKeyDown(KeyCode.Return) && count == 0)
            {
                smoke.SetActive(true);
                bat.SetActive(true);
                castleFire.SetActive(true);
                vampire.SetActive(false);
                // Clearing interactive stops all later input, so a second Enter cannot start
                // another load.
                interactive = false;
                StartCoroutine(LoadLevel(1));
            }

            if (Input.GetKeyDown(KeyCode.Return) && count == 1)
            {
                smoke.SetActive(true);
                bat.SetActive(true);
                castleFire.SetActive(true);
                vampire.SetActive(false);
                interactive = false;
                StartCoroutine(LoadLevel(2));
            }

            if (Input.GetKeyDown(KeyCode.Return) && count == 2)
            {
                Application.Quit();
                print("Quit");
            }
        }
       
    }
}
