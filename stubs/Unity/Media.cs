/*
 * Stand-in for Unity's audio, animation and look components (UnityEngine) and its UI
 * (UnityEngine.UI, .Events, .EventSystems): AudioSource playing clips with a real spectrum of the
 * playing samples (blank clips give zeros), Animation clips with a length, Renderer and Material
 * colours, Text, Button.onClick, Image and a ScrollRect that the pointer drags, with inertia.
 * Nothing is drawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	public enum FFTWindow { Rectangular, BlackmanHarris }

	public class AudioClip : Object
	{
		internal float[] samples;
		internal int frequency;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = new float[lengthSamples * channels], frequency = frequency };
		}
		public bool SetData(float[] data, int offset) { Array.Copy(data, 0, samples, offset, Math.Min(data.Length, samples.Length - offset)); return true; }
	}

	public class AudioSource : Behaviour
	{
		float _startTime;
		float _pausedAt = -1;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; _startTime = Time.realtimeSinceStartup; _pausedAt = -1; }
		public void Stop() { isPlaying = false; }
		public void Pause() { if (isPlaying) { _pausedAt = Time.realtimeSinceStartup; isPlaying = false; } }
		public void UnPause() { if (_pausedAt >= 0) { _startTime += Time.realtimeSinceStartup - _pausedAt; _pausedAt = -1; isPlaying = true; } }
		public void PlayOneShot(AudioClip shot) { Debug.Log("[audio] one shot " + shot.name); }

		/// <summary>Magnitudes of a DFT over the 2N samples at the play position, windowed.</summary>
		public void GetSpectrumData(float[] spectrum, int channel, FFTWindow window)
		{
			Array.Clear(spectrum, 0, spectrum.Length);
			if (!isPlaying || clip.samples.Length == 0) return;
			int n = spectrum.Length * 2;
			int start = (int)((Time.realtimeSinceStartup - _startTime) * clip.frequency) % clip.samples.Length;
			for (int k = 0; k < spectrum.Length; k++)
			{
				double re = 0, im = 0;
				for (int i = 0; i < n; i++)
				{
					double x = clip.samples[(start + i) % clip.samples.Length];
					if (window == FFTWindow.BlackmanHarris)
						x *= 0.35875 - 0.48829 * Math.Cos(2 * Math.PI * i / (n - 1)) + 0.14128 * Math.Cos(4 * Math.PI * i / (n - 1)) - 0.01168 * Math.Cos(6 * Math.PI * i / (n - 1));
					re += x * Math.Cos(2 * Math.PI * k * i / n);
					im -= x * Math.Sin(2 * Math.PI * k * i / n);
				}
				spectrum[k] = (float)(Math.Sqrt(re * re + im * im) / n);
			}
		}
	}

	public class AnimationClip : Object { public float length { get; set; } }

	public class AnimationState
	{
		public float time { get; set; }
		public float length { get; internal set; }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
		public AnimationClip clip { get; set; }
		public bool isPlaying { get; private set; }

		public void AddClip(AnimationClip c, string newName) { _states[newName] = new AnimationState { length = c.length }; clip = clip ?? c; }
		public AnimationState this[string stateName] { get { return _states[stateName]; } }
		public bool Play() { isPlaying = clip != null; return isPlaying; }
		public bool Play(string stateName) { isPlaying = _states.ContainsKey(stateName); return isPlaying; }
		public void Stop() { isPlaying = false; }
		public void Sample() { }
	}

	public class ParticleSystem : Component { }

	public class Collider : Component { }

	public class Texture : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
		public Material(string name) { this.name = name; }
		public Material(Material source) { name = source.name; _colors = new Dictionary<string, Color>(source._colors); mainTextureOffset = source.mainTextureOffset; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureOffset { get; set; }
		public void SetColor(string property, Color value) { _colors[property] = value; }
		public Color GetColor(string property) { return _colors.TryGetValue(property, out var c) ? c : Color.white; }
	}

	public class Renderer : Component
	{
		Material _material;
		public Material sharedMaterial { get; set; }
		/// <summary>The renderer's own copy of its shared material, made on first use.</summary>
		public Material material
		{
			get { return _material ?? (_material = new Material(sharedMaterial ?? new Material("Default"))); }
			set { _material = value; }
		}
	}

	public class Sprite : Object { }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		UnityAction _calls = delegate { };
		public void AddListener(UnityAction call) { _calls += call; }
		public void RemoveListener(UnityAction call) { _calls -= call; }
		public void Invoke() { _calls(); }
	}

	public class UnityEvent<T0>
	{
		UnityAction<T0> _calls = delegate { };
		public void AddListener(UnityAction<T0> call) { _calls += call; }
		public void RemoveListener(UnityAction<T0> call) { _calls -= call; }
		public void Invoke(T0 arg0) { _calls(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = string.Empty;
	}

	public class Image : Behaviour
	{
		public Sprite sprite { get; set; }
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
		public bool interactable { get; set; } = true;
	}

	/// <summary>
	/// Scrolls its content sideways while the pointer drags, between the content's left edge at the
	/// viewport's left edge and its right edge at the viewport's right edge (Unity's Clamped movement).
	/// The viewport is this object's rect. A press that moves begins a drag and its release ends it,
	/// each sent to the drag handlers on this object. After the release the content glides on with the
	/// last drag speed, which falls to 13.5% each second.
	/// </summary>
	public class ScrollRect : Behaviour
	{
		const float DecelerationRate = 0.135f;
		bool _pressed, _dragging;
		float _pointerX;

		public RectTransform content { get; set; }
		public Vector2 velocity { get; set; }
		/// <summary>0 puts the content's left edge at the viewport's left edge, 1 its right edge at the viewport's.</summary>
		public float horizontalNormalizedPosition
		{
			get { return Range() > 0 ? -content.anchoredPosition.x / Range() : 0; }
			set { content.anchoredPosition = new Vector2(-value * Range(), content.anchoredPosition.y); }
		}
		public void StopMovement() { velocity = new Vector2(0, 0); }

		float Range()
		{
			return Math.Max(0, content.sizeDelta.x - ((RectTransform)transform).sizeDelta.x);
		}

		void Update()
		{
			var x = Input.mousePosition.x;
			if (Input.GetMouseButtonDown(0)) { _pressed = true; _pointerX = x; }
			else if (_pressed && Input.GetMouseButton(0))
			{
				if (!_dragging && x != _pointerX) { _dragging = true; Send<EventSystems.IBeginDragHandler>(h => h.OnBeginDrag(new EventSystems.PointerEventData())); }
				if (_dragging) { velocity = new Vector2((x - _pointerX) / Time.unscaledDeltaTime, 0); MoveTo(content.anchoredPosition.x + x - _pointerX); }
				_pointerX = x;
			}
			else if (_pressed)
			{
				_pressed = false;
				if (_dragging) { _dragging = false; Send<EventSystems.IEndDragHandler>(h => h.OnEndDrag(new EventSystems.PointerEventData())); }
			}
			else if (velocity.x != 0)
			{
				velocity = new Vector2(velocity.x * (float)Math.Pow(DecelerationRate, Time.unscaledDeltaTime), 0);
				MoveTo(content.anchoredPosition.x + velocity.x * Time.unscaledDeltaTime);
			}
		}

		/// <summary>Stops the glide at either end.</summary>
		void MoveTo(float x)
		{
			var clamped = Math.Min(0, Math.Max(-Range(), x));
			if (clamped != x) StopMovement();
			content.anchoredPosition = new Vector2(clamped, content.anchoredPosition.y);
		}

		void Send<T>(Action<T> send)
		{
			foreach (var handler in gameObject.components.ToArray()) if (handler is T h) send(h);
		}
	}
}
