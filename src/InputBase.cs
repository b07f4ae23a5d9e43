/*
 * Base of every touchable object. InputManager calls these handlers; each returns whether it
 * handled the touch, and does nothing by default.
 */
using UnityEngine;

public abstract class InputBase : MonoBehaviour
{
	protected bool focus;

	public virtual bool OnTouchDown(Vector2 point)
	{
		return false;
	}

	public virtual bool OnTouchUp(Vector2 point)
	{
		return false;
	}

	public virtual bool OnTouchMove(Vector2 point)
	{
		return false;
	}

	public virtual bool OnTouchExit(Vector2 point)
	{
		return false;
	}
}
