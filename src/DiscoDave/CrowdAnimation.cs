/*
 * Gives a crowd member a random colour band and a looping hop animation. On wake it copies each
 * child renderer's material, optionally shifts the first material's texture to one of six bands,
 * and finds the ToneChanger on the main camera. While enabled the materials are registered with
 * the ToneChanger and the animation repeats after random pauses.
 */
using System.Collections;
using UnityEngine;

namespace DiscoDave
{
	/// <summary>
	/// Plays random hopping animation
	/// </summary>
	[RequireComponent(typeof(Animation))]
	public class CrowdAnimation : MonoBehaviour
	{
		/// <summary>
		/// Min time to wait before next animation
		/// </summary>
		private const float PAUSE_MIN = 3f;

		/// <summary>
		/// Max time to wait before next animation
		/// </summary>
		private const float PAUSE_MAX = 6f;

		/// <summary>
		/// Count max
		/// </summary>
		private const int COLOR_SCHEMES = 6;
		/// <summary>
		/// Added to each band start; for scheme 2 the offset is 2/6 + 0.08 ≈ 0.413.
		/// </summary>
		private const float COLOR_OFFSET = 0.08f;

		private Animation _animation;
		private Coroutine _animationCoroutine;
		private Material[] _mats;
		private ToneChanger _toneChanger;

		/// <summary>
		/// Check if model has color scheme in texture
		/// </summary>
		[SerializeField]
		private bool _hasColorSchemes = true;

		private void Awake()
		{
			_animation = GetComponent<Animation>();

			var renderers = GetComponentsInChildren<Renderer>();
			_mats = new Material[renderers.Length];
			for (int i = 0; i < _mats.Length; i++)
			{
				// Renderer.material yields a per-renderer copy, so the offset and tone changes
				// stay on this member.
				_mats[i] = renderers[i].material;
			}

			if (_hasColorSchemes)
			{
				//random assign color scheme
				var colorScheme = Random.Range(0, COLOR_SCHEMES);
				// Only the first material is shifted, which needs at least one renderer in the
				// hierarchy.
				_mats[0].mainTextureOffset = new Vector2(0, (colorScheme / (float)COLOR_SCHEMES) + COLOR_OFFSET);
			}

			// Found in Awake because OnEnable, which uses it, can run right after.
			_toneChanger = Camera.main.GetComponent<ToneChanger>();
		}

		private void OnEnable()
		{
			_animationCoroutine = StartCoroutine(Animate());
			_toneChanger.AddMaterials(_mats);
		}
		private void OnDisable()
		{
			// Stops the loop and unregisters the materials so tone changes no longer reach a
			// hidden member.
			StopCoroutine(_animationCoroutine);
			_toneChanger.RemoveMaterials(_mats);
		}

		/// <summary>
		/// Plays animation after random delay
		/// </summary>
		IEnumerator Animate()
		{
			while (true)
			{
				// The first play comes after 0–3 s; later plays are 3–9 s apart.
				yield return new WaitForSeconds(Random.Range(0f, PAUSE_MIN));

				_animation.Play();

				yield return new WaitForSeconds(Random.Range(PAUSE_MIN, PAUSE_MAX));
			}
		}
	}
}
