/*
 * Turns the mouse into touches in world space. A press goes to the front InputBase under the
 * point (highest sorting order), while moves and the release go to the object holding the
 * focus. An object losing the focus to another one gets OnTouchExit.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
	public static InputManager Instance;

	private InputBase focused;
	private Vector2 point;

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		point = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		if (Input.GetMouseButtonDown(0))
		{
			InputBase touched = GetTouched(point);
			if (touched != null)
				touched.OnTouchDown(point);
		}

		if (Input.GetMouseButton(0) && focused != null)
		{
			focused.OnTouchMove(point);
		}

		if (Input.GetMouseButtonUp(0) && focused != null)
		{
			focused.OnTouchUp(point);
		}
	}

	InputBase GetTouched(Vector2 point)
	{
		InputBase touched = null;
		int order = int.MinValue;

		foreach (Collider2D col in Physics2D.OverlapPointAll(point))
		{
			InputBase obj = col.GetComponent<InputBase>();
			if (obj == null)
				continue;

			SpriteRenderer spr = col.GetComponent<SpriteRenderer>();
			int objOrder = spr != null ? spr.sortingOrder : int.MinValue;

			if (touched == null || objOrder > order)
			{
				touched = obj;
				order = objOrder;
			}
		}
		return touched;
	}

	public void SetFocus(InputBase obj)
	{
		if (focused != null && focused != obj)
			focused.OnTouchExit(point);

		focused = obj;
	}

	public void RemoveFocus(InputBase obj)
	{
		if (focused == obj)
			focused = null;
	}
}
