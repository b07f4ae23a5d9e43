/*
 * Makes the object drift along a gentle oscillating path: Process is called each frame by
 * PlaygroundController while it is not paused, advances time and shifts localPosition by sine and
 * cosine terms scaled by random factors chosen in Start.
 */
using System;
using UnityEngine;

public class SharkLevitateSc : MonoBehaviour
{
    public static SharkLevitateSc Instance;
    public float time;

    public Vector2 factor1;
    public Vector2 factor2;
    public int divForse;

    private void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start ()
    {
        factor1 = new Vector2(UnityEngine.Random.Range(0f, 0.8f), UnityEngine.Random.Range(0.1f, 0.5f));
        factor2 = new Vector2(UnityEngine.Random.Range(0.1f, 0.5f), UnityEngine.Random.Range(0f, 0.9f));

        divForse = 500;
	}

    public void Process()
    {
        time += Time.deltaTime;

        float x1 = Mathf.Sin(time) * factor1.x + Mathf.Sin(time) * factor1.y;
        float y1 = Mathf.Cos(time) * factor2.x + Mathf.Cos(time) * factor2.y;

        // Offsets are divided by divForse (500); for example, with factor1 (0.4, 0.3) and a sine
        // of 1, x moves 0.7/500 = 0.0014 per call.
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x + (x1 / divForse), gameObject.transform.localPosition.y + (y1 / divForse), gameObject.transform.localPosition.z);
    }
	
}
