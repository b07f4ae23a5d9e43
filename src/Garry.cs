/*
 * A small Santa walking along the bottom of the level. Process moves it by StepX in the direction
 * of StepScale. It walks in from off-screen and, once wholly on screen, turns on turning: from
 * then on it turns about at each screen edge.
 */
using UnityEngine;

public class Garry : MonoBehaviour
{
	public float StepX;
	public int StepScale = 1;
	public bool EnableTurnind;

	private SpriteRenderer SantaS;

	void Awake()
	{
		SantaS = GetComponent<SpriteRenderer>();
	}

	public void Process()
	{
		transform.position = new Vector3(transform.position.x + StepX * StepScale, transform.position.y, transform.position.z);

		Bounds bounds = SantaS.bounds;

		if (!EnableTurnind)
		{
			if (bounds.min.x >= GetScreen.left && bounds.max.x <= GetScreen.right)
				EnableTurnind = true;
		}
		else if ((StepScale > 0 && bounds.max.x >= GetScreen.right) || (StepScale < 0 && bounds.min.x <= GetScreen.left))
		{
			StepScale = -StepScale;
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		}
	}
}
