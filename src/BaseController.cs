/*
 * Base of every screen controller. self is the root object of the screen; GameManager shows it,
 * calls Init when the screen opens, Process every frame while it is current and Release when it
 * closes.
 */
using UnityEngine;

public class BaseController : MonoBehaviour
{
	public GameObject self;

	public virtual void Init()
	{
	}

	public virtual void Release()
	{
	}

	public virtual void Process()
	{
	}
}
