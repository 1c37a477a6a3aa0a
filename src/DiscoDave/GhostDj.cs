/*
 * Bobs the ghost up and down by 0.25 and stretches its forward scale by 0.15 around the pose
 * captured in Awake, on a cycle of π seconds of game time.
 */
using UnityEngine;

namespace DiscoDave
{
	/// <summary>
	/// Bobs up and down depending on global time
	/// </summary>
	public class GhostDJ : MonoBehaviour
	{
		private Transform _body;

		private Vector3 _initialPosition;
		private Vector3 _initialScale;

		private void Awake()
		{
			_body = transform;

			_initialPosition = _body.localPosition;
			_initialScale = _body.localScale;
		}

		private void Update()
		{
			var sin = Mathf.Sin(Time.time * 2);
			// sin(x + π/2) is cos(x), so the stretch peaks while the body passes the midpoint of
			// its bob.
			var cos = Mathf.Sin(Time.time * 2 + Mathf.PI * 0.5f);
			_body.localPosition = _initialPosition + 0.25f * sin * Vector3.up;
			_body.localScale = _initialScale + 0.15f * cos * Vector3.forward;
		}
	}
}
