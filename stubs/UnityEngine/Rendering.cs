// Stand-in for the Unity engine's cameras, renderers, sprites and particle systems (the engine is not
// in this repository). Nothing is drawn: cameras map between screen and world orthographically and
// test visibility against their view box; particle systems only keep their playing time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public int cullingMask = -1;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.Active<Camera>())
					if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float aspect { get { Rect p = pixelRect; return p.height > 0 ? p.width / p.height : 1f; } }

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			Rect p = pixelRect;
			float vx = (screen.x - p.x) / p.width * 2f - 1f, vy = (screen.y - p.y) / p.height * 2f - 1f;
			return transform.position + transform.right * (vx * orthographicSize * aspect) + transform.up * (vy * orthographicSize) + transform.forward * screen.z;
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Rect p = pixelRect;
			Vector3 d = world - transform.position;
			float vx = Vector3.Dot(d, transform.right) / (orthographicSize * aspect), vy = Vector3.Dot(d, transform.up) / orthographicSize;
			return new Vector3(p.x + (vx + 1f) / 2f * p.width, p.y + (vy + 1f) / 2f * p.height, Vector3.Dot(d, transform.forward));
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, nearClipPlane)), transform.forward);
		}
	}

	public static class GeometryUtility
	{
		/// <summary>The six planes (left, right, bottom, top, near, far) of an orthographic camera's view box, facing inward.</summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Transform t = camera.transform;
			Vector3 c = t.position;
			float w = camera.orthographicSize * camera.aspect, h = camera.orthographicSize;
			return new[]
			{
				new Plane(t.right, c - t.right * w),
				new Plane(-t.right, c + t.right * w),
				new Plane(t.up, c - t.up * h),
				new Plane(-t.up, c + t.up * h),
				new Plane(t.forward, c + t.forward * camera.nearClipPlane),
				new Plane(-t.forward, c + t.forward * camera.farClipPlane),
			};
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			Vector3 min = bounds.min, max = bounds.max;
			foreach (Plane p in planes)
			{
				Vector3 v = new Vector3(p.normal.x >= 0 ? max.x : min.x, p.normal.y >= 0 ? max.y : min.y, p.normal.z >= 0 ? max.z : min.z);
				if (p.GetDistanceToPoint(v) < 0) return false;
			}
			return true;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;

		/// <summary>A 1 by 1 box at the transform, scaled by it.</summary>
		public virtual Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0.01f));
			}
		}

		/// <summary>True when an enabled camera that draws this layer has it in view.</summary>
		public bool isVisible
		{
			get
			{
				if (!enabled || !gameObject.activeInHierarchy) return false;
				foreach (Camera c in Engine.Active<Camera>())
					if (c.enabled && (c.cullingMask & (1 << gameObject.layer)) != 0 && GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(c), bounds))
						return true;
				return false;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public float emissionRate = 10f;
		[NonSerialized] bool playing;
		[NonSerialized] float time;

		public bool isPlaying { get { return playing; } }
		public bool IsAlive() { return playing; }
		public void Play() { playing = true; time = 0; }
		public void Stop() { playing = false; }

		internal override void OnEnableInternal() { if (playOnAwake) Play(); }

		internal void Tick(float dt)
		{
			if (!playing) return;
			time += dt;
			if (!loop && time >= duration) playing = false;
		}
	}
}
