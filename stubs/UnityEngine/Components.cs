// Plain stand-in for the engine (UnityEngine): sound, physics, animation, effects and UI text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true, loop;
		public float volume = 1;
		public AudioRolloffMode rolloffMode;

		/// <summary>
		/// These bodies are empty, so no sound plays, unlike Unity.
		/// </summary>
		public void Play () { }
		public void Stop () { }
		public void PlayOneShot (AudioClip clip) { }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Collider : Component { }

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct RaycastHit
	{
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		// The nearest sphere collider of an active object that the ray enters.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit ();
			direction = direction.normalized;
			// Only sphere colliders count here, centred on the transform with an unscaled radius;
			// Unity tests every collider type and applies scale.
			foreach (SphereCollider sphere in Object.FindObjectsOfType<SphereCollider> ()) {
				Vector3 toCenter = sphere.transform.position - origin;
				float along = Vector3.Dot (toCenter, direction);
				float aside = toCenter.sqrMagnitude - along * along, radius = sphere.radius * sphere.radius;
				if (aside > radius)
					continue;
				float distance = along - (float)Math.Sqrt (radius - aside);
				if (distance >= 0 && (hit.collider is null || distance < hit.distance))
					hit = new RaycastHit { distance = distance, collider = sphere };
			}
			return hit.collider is object;
		}
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public string name;
		public float speed = 1;
		internal AnimationClip clip;
	}

	// The clip last played is the one in clip.
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState> ();
		public AnimationClip clip;

		public AnimationState this [string name] { get { return states.FirstOrDefault (s => s.name == name); } }

		public void AddClip (AnimationClip clip, string newName)
		{
			states.Add (new AnimationState { name = newName, clip = clip });
		}

		public AnimationClip GetClip (string name) { return this [name]?.clip; }

		public bool Play (string name)
		{
			if (this [name] == null)
				return false;
			clip = this [name].clip;
			return true;
		}

		public void Stop () { }

		public IEnumerator GetEnumerator () { return states.GetEnumerator (); }
	}

	public class ParticleSystem : Component
	{
		public float playbackSpeed = 1;

		public void Play () { }
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class MeshRenderer : Renderer { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
