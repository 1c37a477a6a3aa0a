/*
 * Lets plain classes start and stop coroutines by running them on a single MonoBehaviour passed in
 * at construction, so the coroutines live as long as that host.
 */
using System.Collections;
using UnityEngine;

namespace FENBENOR
{
	public class Coroutines
	{
		MonoBehaviour _dontDestroy;

		public Coroutines(MonoBehaviour dontDestroy)
		{
			_dontDestroy = dontDestroy;
		}

		public Coroutine StartCoroutine(IEnumerator enumerator)
		{
			return _dontDestroy.StartCoroutine(enumerator);
		}

		public void StopCoroutine(Coroutine coroutine)
		{
			// A null handle is ignored.
			if (coroutine != null)
			{
				_dontDestroy.StopCoroutine(coroutine);
			}
		}
	}
}
