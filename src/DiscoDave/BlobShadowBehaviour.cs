/*
 * Spawns a shadow from a prefab and each frame pins it to the floor under this object's parent,
 * shrinking it to half size as the parent rises. Until SetPrefab has run, Update does nothing.
 */
using UnityEngine;

namespace DiscoDave
{
	/// <summary>
	/// Projects shadow onto the floor
	/// </summary>
	public class BlobShadowBehaviour : MonoBehaviour
	{
		/// <summary>
		/// Floor's height value
		/// </summary>
		private const float HEIGHT_GROUND = 0.05f;

		/// <summary>
		/// Value at which shadow reaches its minimum scale
		/// </summary>
		private const float HEIGHT_AIR = 2.5f;


		/// <summary>
		/// Current shadow prefab
		/// </summary>
		private static GameObject _shadowPrefab;

		/// <summary>
		/// Instance of shadow prefab
		/// </summary>
		private GameObject _shadow;

		/// <summary>
		/// Shadow's transform
		/// </summary>
		private Transform _shadowTransform;

		/// <summary>
		/// Caster transform
		/// </summary>
		private Transform _target;

		/// <summary>
		/// Ground scale is the new instance's own scale; the air scale is half of it.
		/// </summary>
		private Vector3 _groundLevelScale;
		private Vector3 _airLevelScale;

		/// <summary>
		/// Sets shadow prefab 
		/// </summary>
		public void SetPrefab(GameObject shadowPrefab)
		{
			_target = transform.parent;

			// The prefab field is static, so every instance shares the most recent prefab passed
			// in.
			_shadowPrefab = shadowPrefab;

			// Calling SetPrefab again replaces the existing shadow instead of adding another.
			if (_shadow != null)
			{
				Destroy(_shadow);
			}

			_shadow = Instantiate(_shadowPrefab, _target.position, _shadowPrefab.transform.rotation) as GameObject;
			_shadowTransform = _shadow.transform;

			_groundLevelScale = _shadowTransform.localScale;
			_airLevelScale = _groundLevelScale * .5f;
		}

		/// <summary>
		/// Destroys shadow if it exists
		/// </summary>
		private void OnDisable()
		{
			if (_shadow != null)
			{
				Destroy(_shadow);
			}
		}

		private void Update()
		{
			if (_shadowTransform == null)
			{
				return;
			}

			// Height above the floor divided by 2.5, clamped to 0..1. At y = 1.3 that is 0.5, so
			// the scale is 75% of the ground scale; from y = 2.55 upward it stays at half.
			_shadowTransform.localScale = Vector3.Lerp(_groundLevelScale, _airLevelScale, Mathf.Clamp01((_target.position.y - HEIGHT_GROUND) / HEIGHT_AIR));
			// Only x and z follow the caster; the shadow always stays at floor height.
			_shadowTransform.position = new Vector3(_target.position.x, HEIGHT_GROUND, _target.position.z);
		}
	}
}
