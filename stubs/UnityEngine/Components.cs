// Stands in for Unity here: the components, UI, events and value types that the game's scripts
// call, with only those members. Not Unity's code; written from those callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion
	{
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public enum TextAnchor
	{
		MiddleCenter
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
	}

	// Play(clip) plays for that clip's length.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		float playingUntil = -1f;

		public bool isPlaying { get { return Time.time < playingUntil; } }

		public void AddClip(AnimationClip clip, string newName)
		{
			clips[newName] = clip;
		}

		public bool Play(string animation)
		{
			if (!clips.ContainsKey(animation)) {
				return false;
			}
			playingUntil = Time.time + clips[animation].length;
			return true;
		}
	}

	// Records the state it plays, for the player to print.
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public string state;

		public void Play(string stateName)
		{
			state = stateName;
		}
	}

	// Prints what it plays while not muted.
	public class AudioSource : Behaviour
	{
		public bool mute;
		public AudioClip clip;

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip sound)
		{
			if (!mute && sound != null) {
				Console.WriteLine("(sound: " + sound.name + ")");
			}
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public TextAnchor anchor;
		public int fontSize;
		public Color32 color;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color32 color;
		public RectTransform rectTransform { get { return transform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
		public Font font;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public Sprite overrideSprite;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}

	// Changing isOn fires onValueChanged, as in Unity.
	public class Toggle : Selectable
	{
		bool on = true;
		public Events.UnityEvent<bool> onValueChanged = new Events.UnityEvent<bool>();

		public bool isOn
		{
			get { return on; }
			set {
				if (on != value) {
					on = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}

	public class Scrollbar : Selectable
	{
		public float value = 1f;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
	}

	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) {
				call();
			}
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in listeners.ToArray()) {
				call(arg0);
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		/// <summary>
		/// In this stub, this is always set. In Unity, EventSystem.current is null until an
		/// EventSystem is active.
		/// </summary>
		public static EventSystem current = new EventSystem();
		/// <summary>
		/// In this stub, this is a writable field. In Unity, this property is read-only and changes
		/// only through SetSelectedGameObject.
		/// </summary>
		public GameObject currentSelectedGameObject;
	}

	public class PointerEventData
	{
		/// <summary>
		/// This stub ignores the event system it is given, while Unity's event data keeps it.
		/// </summary>
		public PointerEventData(EventSystem eventSystem) { }
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}
