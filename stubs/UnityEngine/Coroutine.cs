// Stand-in for the Unity engine: coroutines and the yield instructions they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction {}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds_;
		public WaitForSeconds(float seconds) { seconds_ = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal AsyncOperation() {}
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner_;
		internal readonly string methodName_;
		readonly Stack<IEnumerator> stack_ = new Stack<IEnumerator>();
		readonly List<Coroutine> waiters_ = new List<Coroutine>();
		internal bool done_;
		int waitFrame_;
		float waitUntil_;
		object waitFor_;

		internal Coroutine(MonoBehaviour iOwner, IEnumerator iRoutine, string iMethodName)
		{
			owner_ = iOwner;
			methodName_ = iMethodName;
			stack_.Push(iRoutine);
		}

		internal bool Ready
		{
			get
			{
				if (done_ || Time.frameCount <= waitFrame_ || Time.time < waitUntil_) {
					return false;
				}
				switch (waitFor_) {
				case WWW lWWW: return lWWW.isDone;
				case AsyncOperation lOperation: return lOperation.isDone;
				case Coroutine _: return false;
				}
				return true;
			}
		}

		// Runs the routine up to its next yield and records what it waits for.
		internal void Step()
		{
			waitFor_ = null;
			waitUntil_ = 0;
			while (!done_) {
				IEnumerator lTop = stack_.Peek();
				bool lMore;
				try {
					lMore = lTop.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					Finish();
					return;
				}
				if (done_) {
					return;
				}
				if (!lMore) {
					stack_.Pop();
					if (stack_.Count == 0) {
						Finish();
						return;
					}
					continue;
				}
				object lCurrent = lTop.Current;
				if (lCurrent is IEnumerator lNested) {
					stack_.Push(lNested);
					continue;
				}
				waitFrame_ = Time.frameCount;
				if (lCurrent is WaitForSeconds lWait) {
					waitUntil_ = Time.time + lWait.seconds_;
				} else if (lCurrent is Coroutine lOther && !lOther.done_) {
					lOther.waiters_.Add(this);
					waitFor_ = lOther;
				} else if (lCurrent is WWW || lCurrent is AsyncOperation) {
					waitFor_ = lCurrent;
				}
				return;
			}
		}

		void Finish()
		{
			done_ = true;
			Scene.coroutines_.Remove(this);
			foreach (Coroutine lWaiter in waiters_.ToArray()) {
				if (!lWaiter.done_ && lWaiter.waitFor_ == this) {
					lWaiter.Step();
				}
			}
			waiters_.Clear();
		}

		internal void Stop()
		{
			done_ = true;
			Scene.coroutines_.Remove(this);
		}
	}
}
