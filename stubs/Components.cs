// A stand-in for Unity's values and built-in components (part of the Unity stand-in in stubs/): only the
// members that the scripts and the start call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3 (0, 0, 1);
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		internal static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		/// <summary>A turn about y (yaw), then about x (pitch), that faces forward along the direction.</summary>
		public static Quaternion LookRotation (Vector3 forward) {
			float yaw = MathF.Atan2 (forward.x, forward.z) / 2;
			float pitch = -MathF.Atan2 (forward.y, MathF.Sqrt (forward.x * forward.x + forward.z * forward.z)) / 2;
			return new Quaternion (MathF.Cos (yaw) * MathF.Sin (pitch), MathF.Sin (yaw) * MathF.Cos (pitch), -MathF.Sin (yaw) * MathF.Sin (pitch), MathF.Cos (yaw) * MathF.Cos (pitch));
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			var u = new Vector3 (q.x, q.y, q.z);
			var t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color green => new Color (0, 1, 0);
		public static Color blue => new Color (0, 0, 1);
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int minInclusive, int maxExclusive) {
			return random.Next (minInclusive, maxExclusive);
		}
	}

	public class Material : Object
	{
		public Color color;
	}

	public class Sprite : Object
	{
	}

	public class AudioSource : Component
	{
		public bool mute;
	}

	public class Animator : Component
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int> ();

		public void SetInteger (string name, int value) {
			integers [name] = value;
		}

		public int GetInteger (string name) {
			return integers.TryGetValue (name, out var value) ? value : 0;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Button : Component
	{
		public Image image;
	}
}

namespace UnityEngine.AI
{
	public enum NavMeshPathStatus { PathComplete }

	/// <summary>Walks straight to its destination; the path is always complete.</summary>
	public class NavMeshAgent : Component
	{
		public float speed = 3.5f;
		public bool isStopped;
		Vector3 destination;

		public float remainingDistance => Vector3.Distance (transform.position, destination);
		public NavMeshPathStatus pathStatus => NavMeshPathStatus.PathComplete;

		public bool SetDestination (Vector3 target) {
			destination = target;
			return true;
		}

		void Update () {
			float step = speed * Time.deltaTime, left = remainingDistance;
			if (!isStopped) {
				transform.position = left <= step ? destination : transform.position + (destination - transform.position) * (step / left);
			}
		}
	}
}
