// Stand-in for the Unity engine: 2D box colliders, layers and the physics queries that the game's scripts make.
// A collider's box is its size around its object's position plus its offset; rotation and scale are not taken into account.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal bool Contains(Vector2 point) => Physics2D.Inside(point.x, this, 0) && Physics2D.Inside(point.y, this, 1);
	}

	public struct RaycastHit2D
	{
		public Vector2 point;
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public struct LayerMask
	{
		int value;

		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5 };

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };

		// Unity's built-in layers keep their numbers; any other name stands for one of the project's layers and gets the next free number from 8.
		public static int NameToLayer(string layerName)
		{
			if (!layers.TryGetValue(layerName, out int layer)) layers[layerName] = layer = Math.Max(7, layers.Values.Max()) + 1;
			return layer;
		}
	}

	public static class Physics2D
	{
		const float Touch = 1e-5f;

		public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask, float minDepth, float maxDepth) =>
			BoxCast(origin, size, angle, direction, distance, layerMask);

		public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
		{
			float length = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
			float scale = length == 0 ? 0 : distance / length;
			return Sweep(origin, size, new Vector2(direction.x * scale, direction.y * scale), layerMask);
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) =>
			Sweep(start, new Vector2(0, 0), new Vector2(end.x - start.x, end.y - start.y), layerMask);

		internal static float Min(BoxCollider2D box, int axis) => Centre(box, axis) - (axis == 0 ? box.size.x : box.size.y) / 2;
		internal static float Max(BoxCollider2D box, int axis) => Centre(box, axis) + (axis == 0 ? box.size.x : box.size.y) / 2;
		static float Centre(BoxCollider2D box, int axis) => axis == 0 ? box.transform.position.x + box.offset.x : box.transform.position.y + box.offset.y;
		internal static bool Inside(float value, BoxCollider2D box, int axis) => value >= Min(box, axis) - Touch && value <= Max(box, axis) + Touch;

		// Moves a box from origin along way and gives the first collider it touches; one that it starts in is hit at once.
		static RaycastHit2D Sweep(Vector2 origin, Vector2 size, Vector2 way, int layerMask)
		{
			float[] start = { origin.x, origin.y }, move = { way.x, way.y }, half = { size.x / 2, size.y / 2 };
			RaycastHit2D first = default;
			float firstTime = float.MaxValue;
			foreach (BoxCollider2D box in Colliders(layerMask))
			{
				float enter = 0, exit = 1;
				for (int axis = 0; axis < 2; axis++)
				{
					float low = Min(box, axis) - half[axis] - Touch, high = Max(box, axis) + half[axis] + Touch;
					if (move[axis] == 0)
					{
						if (start[axis] < low || start[axis] > high) exit = -1;
						continue;
					}
					float a = (low - start[axis]) / move[axis], b = (high - start[axis]) / move[axis];
					enter = Math.Max(enter, Math.Min(a, b));
					exit = Math.Min(exit, Math.Max(a, b));
				}
				if (enter > exit || enter >= firstTime) continue;
				firstTime = enter;
				first = new RaycastHit2D { collider = box, point = Contact(box, start, move, enter) };
			}
			return first;
		}

		// The point on the face of the collider that the cast meets.
		static Vector2 Contact(BoxCollider2D box, float[] start, float[] move, float time)
		{
			float[] point = new float[2];
			for (int axis = 0; axis < 2; axis++) point[axis] = Math.Clamp(start[axis] + move[axis] * time, Min(box, axis), Max(box, axis));
			int along = Math.Abs(move[0]) >= Math.Abs(move[1]) ? 0 : 1;
			if (move[along] != 0) point[along] = move[along] > 0 ? Min(box, along) : Max(box, along);
			return new Vector2(point[0], point[1]);
		}

		internal static IEnumerable<BoxCollider2D> Colliders(int layerMask) =>
			Host.objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0).SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled);
	}
}
