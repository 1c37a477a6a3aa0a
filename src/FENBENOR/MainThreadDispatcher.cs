/*
 * Queues actions and runs them from Unity's Update, at most one per frame, in the order they were
 * dispatched.
 */
using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace FENBENOR
{
	public class MainThreadDispatcher : MonoBehaviour
	{
		ConcurrentQueue<Action> _queue = new ConcurrentQueue<Action>();

		void Update()
		{
			Action action;
			if (_queue.TryDequeue(out action))
			{
				action();
			}
		}

		public void Dispatch(Action action)
		{
			_queue.Enqueue(action);
		}
	}
}
