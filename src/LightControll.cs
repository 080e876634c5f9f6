/*
 * Animates a spot light that idles by swinging its spotAngle between minStandBy and maxStandBy,
 * and plays an echo pulse on request. StartEcho sets the state to opening, which ends the idle
 * loop, and starts LightAnimation. In the pulse, the cone widens to maxAngle and the intensity
 * fades to minIntensity. The angle then resets to 0 with intensity restored and grows to minAngle.
 * Reaching minAngle sets the state back to standBy and restarts the idle coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightControll : MonoBehaviour
{
    public static LightControll instance;

    public bool testing;
    public float minAngle;
    public float maxAngle;
    public float angleSpeed;
    public float minIntensity;
    public float fadeSpeed;

    public float minStandBy;
    public float maxStandBy;
    public float standBySpeed;

    enum LightState
    {
        opening, closing, growing, standBy
    }
    LightState state = LightState.standBy;
    bool isAnimating;
    Light lightInstance;
    float startingIntensity;


    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        lightInstance = GetComponent<Light>();
        startingIntensity = lightInstance.intensity;
        StartCoroutine(StandByAnimation());
    }


    /// <summary>
    /// Static entry point working on the single instance. Each call sets the state back to opening
    /// and starts a new LightAnimation coroutine.
    /// </summary>
    public static void StartEcho()
    {
        instance.isAnimating = true;
        instance.state = LightState.opening;
        instance.StartCoroutine(instance.LightAnimation());
    }

    IEnumerator StandByAnimation()
    {
        // Starts by narrowing, so the light first shrinks to minStandBy and only then begins
        // widening.
        bool opening = false;

        while (state == LightState.standBy)
        {
            if (opening == true)
            {
                // Speeds here are per second. For example, standBySpeed 10 over a 20 to 30 degree
                // range gives a one-second sweep each way.
                lightInstance.spotAngle += standBySpeed * Time.deltaTime;


                if(lightInstance.spotAngle >= maxStandBy)
                {
                    lightInstance.spotAngle = maxStandBy;
                    opening = false;
                }

            }
            else
            {
                lightInstance.spotAngle -= standBySpeed * Time.deltaTime;

                if (lightInstance.spotAngle <= minStandBy)
                {
                    lightInstance.spotAngle = minStandBy;
                    opening = true;
                }
            }

            yield return null;
        }

    }

    IEnumerator LightAnimation()
    {
        while (isAnimating)
        {
            if(state == LightState.opening)
            {
                lightInstance.spotAngle += angleSpeed * Time.deltaTime;

                if(lightInstance.spotAngle >= maxAngle)
                {
                    lightInstance.spotAngle = maxAngle;
                    state = LightState.closing;
                }
            }

            else if (state == LightState.closing)
            {
                lightInstance.intensity -= fadeSpeed * Time.deltaTime;

                if(lightInstance.intensity <= minIntensity)
                {
                    // Intensity is restored at the moment the cone closes to 0, so the regrow
                    // phase starts fully bright from a closed cone.
                    lightInstance.intensity = startingIntensity;
                    lightInstance.spotAngle = 0f;
                    state = LightState.growing;
                }
            }

            else if ( state == LightState.growing)
            {
                lightInstance.spotAngle += angleSpeed * Time.deltaTime;

                if(lightInstance.spotAngle >= minAngle)
                {
                    lightInstance.spotAngle = minAngle;

                    state = LightState.standBy;
                    isAnimating = false;
                }
            }

            yield return null;
        }

        StartCoroutine(StandByAnimation());
    }


}
