/*
 * Defines screen ids and registrations, and a ScreenStack that tracks which screens are open and
 * which are visible. Push and Pop change the list at once. The screen's callback and the
 * visibility pass run at end of frame through a coroutine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FENBENOR
{
	public struct ScreenId : IEquatable<ScreenId>
	{
		string _name;

		public ScreenId(string name)
		{
			_name = name;
		}

		public bool Equals(ScreenId other)
		{
			// A default ScreenId has a null name, so calling this on one throws.
			return _name.Equals(other._name);
		}

		public override int GetHashCode()
		{
			return _name.GetHashCode();
		}

		public override string ToString()
		{
			return _name;
		}
	}

	public struct ScreenProperties
	{
		public ScreenProperties(bool hidesScreens, bool handlesBack)
		{
			this.HidesScreensUnder = hidesScreens;
			this.HandlesBackButton = handlesBack;
		}

		public bool HidesScreensUnder { get; set; }
		public bool HandlesBackButton { get; set; }
	}

	public struct ScreenData
	{
		public ScreenData(ScreenId id, IScreen impl, ScreenProperties uiProperties)
		{
			Id = id;
			Screen = impl;
			Properties = uiProperties;
		}

		public ScreenId Id { get; private set; }
		public IScreen Screen { get; private set; }
		public ScreenProperties Properties { get; private set; }
	}

	public class ScreenStack
	{
		class StackEntry
		{
			public StackEntry(ScreenData data, ScreenParams paramz, bool visible)
			{
				Data = data;
				Params = paramz;
				Visible = visible;
			}

			public ScreenData Data { get; private set; }
			public ScreenParams Params { get; private set; }
			public bool Visible { get; set; }
		}

		/// <summary>
		/// _screenRegs holds every registered screen. In _screenStack, the last element is the top.
		/// </summary>
		private Dictionary<ScreenId,ScreenData> _screenRegs;
		private List<StackEntry> _screenStack;
		private Coroutines _coroutines;
		/// <summary>
		/// Runs right after each Push, before the deferred AddedToStack. It starts as a no-op, so
		/// it is never null.
		/// </summary>
		public Action<ScreenStack> OnPush = x => { };

		public ScreenStack(IEnumerable<ScreenData> screens, Coroutines coroutines)
		{
			_coroutines = coroutines;
			_screenStack = new List<StackEntry>();
			_screenRegs = new Dictionary<ScreenId, ScreenData>();
			foreach (ScreenData screenData in screens)
			{
				// Dictionary.Add throws on a duplicate id.
				_screenRegs.Add(screenData.Id, screenData);
			}
		}

		public IEnumerable<IScreen> Screens()
		{
			foreach (ScreenData entry in _screenRegs.Values)
				yield return entry.Screen;
		}

		public void Push(ScreenId id, ScreenParams paramz = default(ScreenParams))
		{
			// The entry joins the list at once, so Top and Get see it in the same frame.
			StackEntry entry = PushInStack(id, paramz);
			ExecAtEndOfFrame(AddedToStack,entry);
			OnPush(this);
		}

		void AddedToStack(StackEntry entry)
		{
			// Visibility is updated before AddedToStack, so the screens this one covers are hidden
			// first.
			NotifyVisibilityChange();
			entry.Data.Screen.AddedToStack(entry.Params);
		}

		private StackEntry PushInStack(ScreenId id, ScreenParams paramz)
		{
			// Throws for an id that was never registered.
			ScreenData data = _screenRegs[id];
			StackEntry entry = new StackEntry(data, paramz,true);
			_screenStack.Add(entry);
			return entry;
		}

		public IScreen Get(ScreenId id)
		{
			// Searches from the bottom and returns null when the id is not open.
			StackEntry entry = _screenStack.FirstOrDefault(x => x.Data.Id.Equals(id));
			return entry != null ? entry.Data.Screen : null;
		}

		public void Pop()
		{
			// Last throws on an empty stack.
			StackEntry entry = _screenStack.Last();
			_screenStack.RemoveAt(_screenStack.Count - 1);
			ExecAtEndOfFrame(RemovedFromStack, entry);
		}

		void RemovedFromStack(StackEntry entry)
		{
			entry.Data.Screen.RemovedFromStack();
			NotifyVisibilityChange();
		}

		private void NotifyVisibilityChange()
		{
			// Example, bottom to top A, B, C, where only B hides what is under it: C and B stay
			// visible and A becomes hidden. After popping B, A is shown again.
			bool shouldBeHidden = false;
			for (int index = _screenStack.Count - 1; index >= 0; index--)
			{
				StackEntry entry = _screenStack[index];
				IScreen screen = entry.Data.Screen;
				bool hidesScreens = entry.Data.Properties.HidesScreensUnder;
				if (shouldBeHidden && entry.Visible)
				{
					screen.BecameHidden();
					entry.Visible = false;
				}
	
				if (!shouldBeHidden && !entry.Visible)
				{
					screen.BecameVisible();
					entry.Visible = true;
				}

				// A screen that hides others stays visible itself; the flag only affects entries
				// further down.
				shouldBeHidden |= hidesScreens;
			}
		}

		/// <summary>
		/// Removes entries from the top down to, but not including, the first one with this id. If
		/// no entry matches, the stack is emptied.
		/// </summary>
		public void PopUntil(ScreenId id)
		{
			for (int index = _screenStack.Count - 1; index >= 0;index--)
			{
				StackEntry entry = _screenStack[index];
				if (entry.Data.Id.Equals(id))
					break;
				_screenStack.RemoveAt(index);
				ExecAtEndOfFrame(RemovedFromStack,entry);
			}
		}

		private void ExecAtEndOfFrame(Action<StackEntry> action, StackEntry arg)
		{
			_coroutines.StartCoroutine(WaitEndOfFrame(action, arg));
		}

		System.Collections.IEnumerator WaitEndOfFrame(Action<StackEntry> action, StackEntry arg)
		{
			yield return new WaitForEndOfFrame();
			action(arg);
		}

		public ScreenData Top()
		{
			// Throws on an empty stack.
			return _screenStack[_screenStack.Count - 1].Data;
		}
	}
}
