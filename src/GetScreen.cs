/*
 * The edges and width of the main camera's view in world units.
 */
using UnityEngine;

/// <summary>
/// Reads Camera.main on each access, so values follow the camera; the half-width is
/// orthographicSize times aspect, e.g. size 5 and aspect 2 at x 0 give left -10.
/// </summary>
public static class GetScreen
{
	public static float left
	{
		get { return Camera.main.transform.position.x - Camera.main.orthographicSize * Camera.main.aspect; }
	}

	public static float right
	{
		get { return Camera.main.transform.position.x + Camera.main.orthographicSize * Camera.main.aspect; }
	}

	public static float top
	{
		get { return Camera.main.transform.position.y + Camera.main.orthographicSize; }
	}

	public static float bottom
	{
		get { return Camera.main.transform.position.y - Camera.main.orthographicSize; }
	}

	public static float width
	{
		get { return Camera.main.orthographicSize * Camera.main.aspect * 2f; }
	}
}
