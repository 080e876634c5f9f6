/*
 * Fades a full-screen black UI Image to opaque, loads a scene by build index, then fades back to
 * clear. Only one instance is kept. StartCurtain sets the shared state to closing and starts
 * CloseCurtain. CloseCurtain raises the alpha each frame, loads the scene asynchronously, waits
 * until that scene is active and then starts OpenCurtain. Each coroutine loops only while the
 * state holds its own value, so switching the state is what ends each phase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class CurtainControll : MonoBehaviour
{
    public static CurtainControll instance;

    public float curtainSpeed;

    Image colorControl;

    enum CurtainStates
    {
        standBy, opening, closing
    }

    CurtainStates state;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        colorControl = GetComponent<Image>();
        colorControl.color = new Color(0, 0, 0, 0);

        // The parent's object, not this one, is kept across scene loads, so the curtain survives
        // the scene change it triggers.
        DontDestroyOnLoad(gameObject.transform.parent);
    }

    public void StartCurtain(int sceneToLoad)
    {
        state = CurtainStates.closing;
        StartCoroutine(CloseCurtain(sceneToLoad));
    }

    IEnumerator CloseCurtain(int sceneIndex)
    {
        while (state == CurtainStates.closing)
        {
            // Alpha grows by curtainSpeed per frame rather than per second. With 0.05, it passes
            // 0.9 after about 18 frames and then snaps to 1.
            colorControl.color = new Color(0, 0, 0, colorControl.color.a + curtainSpeed);


            if(colorControl.color.a >= 0.9f)
            {
                colorControl.color = new Color(0, 0, 0, 1);
                state = CurtainStates.standBy;
                print(colorControl.color.a);

            }

            yield return null;
        }



        yield return SceneManager.LoadSceneAsync(sceneIndex);

        // The fade-out waits until the requested scene is loaded and is the active one.
        while(SceneManager.GetActiveScene().buildIndex != sceneIndex)
        {
            yield return null;
        }

        state = CurtainStates.opening;
        StartCoroutine(OpenCurtain());

    }

    IEnumerator OpenCurtain()
    {
        while (state == CurtainStates.opening)
        {
            colorControl.color = new Color(0, 0, 0, colorControl.color.a - curtainSpeed);

            if (colorControl.color.a < 0)
            {
                colorControl.color = new Color(0, 0, 0, 0);
                state = CurtainStates.standBy;
            }

            yield return null;
        }

        print("CurtainDone");
    }


}
