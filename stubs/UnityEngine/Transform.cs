/*
 * Stand-in of the Unity engine: Transform and RectTransform. The world position is the parent's
 * plus the local one scaled by the parent's scale; rotation is an angle about z, kept apart.
 */
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set { localPosition = parentTransform == null ? value : Divide(value - parentTransform.position, parentTransform.lossyScale); }
		}

		public Vector3 eulerAngles
		{
			get { return parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}

		// Setting the parent keeps the position, scale and angle in the world, as in the engine.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 pos = position, scale = lossyScale, angles = eulerAngles;
				SetParentRaw(value);
				position = pos;
				eulerAngles = angles;
				localScale = value == null ? scale : Divide(scale, value.lossyScale);
				if (value == null)
					EngineHost.AddRoot(gameObject);
				else
					EngineHost.roots.Remove(gameObject);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		internal void SetParentRaw(Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}
	}

	public class RectTransform : Component
	{
		public Vector2 sizeDelta;

		// Corners from the bottom left, clockwise; a canvas unit is a hundredth of a world unit.
		public void GetWorldCorners(Vector3[] corners)
		{
			Vector3 c = transform.position, s = transform.lossyScale;
			float w = sizeDelta.x * 0.005f * s.x, h = sizeDelta.y * 0.005f * s.y;
			corners[0] = new Vector3(c.x - w, c.y - h, c.z);
			corners[1] = new Vector3(c.x - w, c.y + h, c.z);
			corners[2] = new Vector3(c.x + w, c.y + h, c.z);
			corners[3] = new Vector3(c.x + w, c.y - h, c.z);
		}
	}
}
