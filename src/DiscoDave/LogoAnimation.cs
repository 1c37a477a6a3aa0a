/*
 * Moves the logo and the bouncing ball between hidden and shown marker positions along _curve.
 * Each object has its own coroutine handle. A new show or hide stops the running move and starts
 * from wherever the object currently is, so reversing mid-move does not jump. The object is
 * activated when a move starts and deactivated at the end only when hiding.
 */
using System.Collections;
using UnityEngine;

namespace DiscoDave
{
    /// <summary>
    /// Shows/hides DD letters accompained with bouncing ball
    /// </summary>
    public class LogoAnimation : MonoBehaviour
    {
        [SerializeField]
        private AnimationCurve _curve;

        /// <summary>
        /// Curve time advanced per second, so 2 means a 0.5 s move. Scaled deltaTime means moves
        /// pause when timeScale is 0.
        /// </summary>
        [SerializeField]
        private float _speed;

        //DD logo
        [SerializeField]
        private Transform _logo;

        [SerializeField]
        private Transform _logoHidden;

        [SerializeField]
        private Transform _logoShown;

        //Bouncing ball
        [SerializeField]
        private Transform _ball;

        [SerializeField]
        private Transform _ballHidden;

        [SerializeField]
        private Transform _ballShown;


        /// <summary>
        /// Starts coroutines for showing/hiding ball
        /// </summary>
        private Coroutine _ballCoroutine;

        /// <summary>
        /// Starts coroutines for showing/hiding logo
        /// </summary>
        private Coroutine _logoCoroutine;

        /// <summary>
        /// Shows logo
        /// </summary>
        public void ShowLogo()
        {
            // Stops the previous logo move so two coroutines never write its position.
            if (_logoCoroutine != null)
            {
                StopCoroutine(_logoCoroutine);
            }

            // The marker position is read at call time, so later marker movement is ignored.
            _logoCoroutine = StartCoroutine(Move(_logo, _logoShown.position, false));
        }

        /// <summary>
        /// Hides logo
        /// </summary>
        public void HideLogo()
        {
            if (_logoCoroutine != null)
            {
                StopCoroutine(_logoCoroutine);
            }

            _logoCoroutine = StartCoroutine(Move(_logo, _logoHidden.position, true));
        }

        /// <summary>
        /// Shows ball
        /// </summary>
        public void ShowBall()
        {
            if (_ballCoroutine != null)
            {
                StopCoroutine(_ballCoroutine);
            }

            _ballCoroutine = StartCoroutine(Move(_ball, _ballShown.position, false));
        }

        /// <summary>
        /// Hides ball
        /// </summary>
        public void HideBall()
        {
            if (_ballCoroutine != null)
            {
                StopCoroutine(_ballCoroutine);
            }

            _ballCoroutine = StartCoroutine(Move(_ball, _ballHidden.position, true));
        }

        /// <summary>
        /// Animates object movement to desired position; hides on finish
        /// </summary>
        private IEnumerator Move(Transform obj, Vector3 to, bool hide)
        {
            // Activated first so that a hidden object is visible while it moves in.
            obj.gameObject.SetActive(true);

            var from = obj.position;

            var t = 0f;
            while (t < 1)
            {
                obj.position = Vector3.Lerp(from, to, _curve.Evaluate(t));
                t += Time.deltaTime * _speed;
                yield return null;
            }
            obj.position = Vector3.Lerp(from, to, _curve.Evaluate(1));

            // Only hides deactivate the object; a hide interrupted by a show leaves it active.
            obj.gameObject.SetActive(!hide);
        }
    }
}
