/*
 * Makes an object hover by adding a small sine and cosine offset to its local position every
 * frame. The factors set the size of the sway and divForse scales it down, and the two Calculate
 * methods re-roll them for calmer or faster motion.
 */
using UnityEngine;

public class Levitate : MonoBehaviour 
{

	public float time;

	public Vector2 factor1 = new Vector2(0,0);
	public Vector2 factor2 = new Vector2(0,0);

	public int divForse = 0;

	// Use this for initialization
	void Start () 
	{
		factor1 = new Vector2(Random.Range(2f, 3.6f), Random.Range(5f, 10f));
		factor2 = new Vector2(Random.Range(5f, 8f), Random.Range(4f, 10f));

		divForse = 500;
	}

	public void CalculateRandom()
	{

		factor1 = new Vector2(Random.Range(1f, 3f), Random.Range(1f, 4f));
		factor2 = new Vector2(Random.Range(1f, 4f), Random.Range(1f, 5));

		divForse = Random.Range(100, 500);


		print("CalculateRAndoms! divForse=" + divForse + " factor1=" + factor1 + " factor2=" + factor2);
	}

	public void CalculateRandomsForJellyRush()
	{
		factor1 = new Vector2(Random.Range(5f, 20f), Random.Range(20f, 50));
		factor2 = new Vector2(Random.Range(5f, 10f), Random.Range(10f, 20));
		
		// A negative divisor mirrors the path. With divForse -50 and a factor sum of 30, each
		// frame moves up to 0.6 in the opposite direction.
		divForse = Random.Range(-90, -30);
	}
	
	// Update is called once per frame
	void Update () 
	{
		time += Time.deltaTime;
	
		// Both terms share sin(time), so x1 is sin(time) times (factor1.x + factor1.y) and swings
		// between plus and minus that sum. y1 does the same with cos(time).
		float x1 = ( (Mathf.Sin(time) * factor1.x) + (Mathf.Sin(time) * factor1.y) );
		
		float y1 = ( (Mathf.Cos(time) * factor2.x) + (Mathf.Cos(time) * factor2.y) );
		
		transform.localPosition = new Vector3(
			transform.localPosition.x + (x1 / divForse), transform.localPosition.y + (y1 / divForse), transform.localPosition.z);
	}
}
