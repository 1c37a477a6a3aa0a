/*
 * Queues actions and runs them from Unity's Update, at most one per frame, in the order they were
 * dispatched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENBENOR
{
	public class MainThreadDispatcher : MonoBehaviour
	{
		Queue<Action> _queue = new Queue<Action>();

		void Update()
		{
			if (_queue.Count > 0)
			{
				_queue.Dequeue()();
			}
		}

		public void Dispatch(Action action)
		{
			_queue.Enqueue(action);
		}
	}
}
