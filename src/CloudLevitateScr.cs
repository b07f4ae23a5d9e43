/*
 * The bubble a floating letter hovers in. Process sways the letter like Levitate does until
 * Freese stops it, CalculateRandoms re-rolls the sway and SetBallSprite changes the ball.
 */
using UnityEngine;

public class CloudLevitateScr : MonoBehaviour
{
	public SpriteRenderer Ball;

	public float time;

	public Vector2 factor1 = new Vector2(0,0);
	public Vector2 factor2 = new Vector2(0,0);

	public int divForse = 500;

	private bool frozen = false;

	public void CalculateRandoms()
	{
		factor1 = new Vector2(Random.Range(1f, 3f), Random.Range(1f, 4f));
		factor2 = new Vector2(Random.Range(1f, 4f), Random.Range(1f, 5));

		divForse = Random.Range(100, 500);
	}

	public void SetBallSprite(Sprite s)
	{
		Ball.sprite = s;
	}

	public void Freese()
	{
		frozen = true;
	}

	public void Process()
	{
		if (frozen)
			return;

		time += Time.deltaTime;

		float x1 = ( (Mathf.Sin(time) * factor1.x) + (Mathf.Sin(time) * factor1.y) );

		float y1 = ( (Mathf.Cos(time) * factor2.x) + (Mathf.Cos(time) * factor2.y) );

		transform.localPosition = new Vector3(
			transform.localPosition.x + (x1 / divForse), transform.localPosition.y + (y1 / divForse), transform.localPosition.z);
	}
}
