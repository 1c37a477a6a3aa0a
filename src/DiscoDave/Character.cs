/*
 * The bouncing character: a holder prefab that GameData fills with a model's root and four limbs.
 * Bounce advances the jump and reports passing the top (DaveAtMaxHeight) and landing
 * (DaveHitGround); Move steps one tile on the board. ChangeColor tints a model black when locked
 * and plain when available.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DiscoDave
{
	public class Character : MonoBehaviour
	{
		public enum CharacterColor { Locked, Default }

		/// <summary>
		/// Top of the jump, where BlobShadowBehaviour's shadow reaches its smallest size.
		/// </summary>
		private const float JUMP_HEIGHT = 2.5f;
		private const float LIMB_SWING = 40f;

		/// <summary>
		/// Shadow handed to a BlobShadowBehaviour under the holder, if it has one.
		/// </summary>
		[SerializeField]
		private GameObject _shadowPrefab;

		private Transform[] _limbs;
		private float _phase;

		public int X { get; private set; }
		public int Z { get; private set; }

		public float Height {
			get {
				return 4 * JUMP_HEIGHT * _phase * (1 - _phase);
			}
		}

		public void Init(Transform root, Transform leftArm, Transform rightArm, Transform leftLeg, Transform rightLeg)
		{
			root.SetParent(transform, false);
			_limbs = new Transform[] { leftArm, rightArm, leftLeg, rightLeg };

			var shadow = GetComponentInChildren<BlobShadowBehaviour>();
			if (shadow != null && _shadowPrefab != null) {
				shadow.SetPrefab(_shadowPrefab);
			}
		}

		/// <summary>
		/// Puts the character on a tile, on the ground.
		/// </summary>
		public void PlaceAt(int x, int z)
		{
			X = x;
			Z = z;
			_phase = 0;
		}

		/// <summary>
		/// Steps one tile in the direction; a step off the board is refused.
		/// </summary>
		public bool Move(Vector3 direction, int boardSize)
		{
			var x = X + Mathf.RoundToInt(direction.x);
			var z = Z + Mathf.RoundToInt(direction.z);
			if (x < 0 || z < 0 || x >= boardSize || z >= boardSize) {
				return false;
			}
			X = x;
			Z = z;
			return true;
		}

		/// <summary>
		/// Advances the bounce by a fraction of one jump, and returns the events passed on the way.
		/// </summary>
		public List<CharacterEvent> Bounce(float jumps)
		{
			var events = new List<CharacterEvent>();
			var before = _phase;
			_phase += jumps;
			if (before < 0.5f && _phase >= 0.5f) {
				events.Add(CharacterEvent.DaveAtMaxHeight);
			}
			if (_phase >= 1) {
				_phase -= 1;
				events.Add(CharacterEvent.DaveHitGround);
			}

			// Arms and legs swing in opposite pairs with the bounce.
			var swing = LIMB_SWING * Mathf.Sin(_phase * 2 * Mathf.PI);
			for (var i = 0; i < _limbs.Length; i++) {
				if (_limbs[i] != null) {
					_limbs[i].localRotation = Quaternion.Euler(i % 2 == 0 ? swing : -swing, 0, 0);
				}
			}
			return events;
		}

		public static void ChangeColor(GameObject character, CharacterColor color)
		{
			var tint = color == CharacterColor.Locked ? Color.black : Color.white;
			foreach (var renderer in character.GetComponentsInChildren<Renderer>()) {
				renderer.material.color = tint;
			}
		}
	}
}
