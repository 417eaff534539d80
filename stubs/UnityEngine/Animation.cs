// Stand-in for the Unity engine: legacy Animation and Animator. Nothing is animated; a clip "plays" for its length.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public sealed class AnimationState
	{
		internal float playEnd_ = -1f;
		internal AnimationState(AnimationClip iClip) { clip = iClip; }
		public AnimationClip clip { get; }
		public string name { get { return clip.name; } }
		public float length { get { return clip.length; } }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
	}

	public sealed class Animation : Behaviour
	{
		readonly List<AnimationState> states_ = new List<AnimationState>();
		AnimationClip clip_;

		// The default clip; the animation holds a state for each clip it was given.
		public AnimationClip clip
		{
			get { return clip_; }
			set
			{
				clip_ = value;
				if (value != null && this[value.name] == null) {
					states_.Add(new AnimationState(value));
				}
			}
		}
		public AnimationState this[string name] { get { return states_.FirstOrDefault(s => s.name == name); } }
		/// <summary>
		/// Wrap modes are not kept, so a looping clip stops counting as playing after its length,
		/// unlike in Unity.
		/// </summary>
		public bool isPlaying { get { return states_.Any(s => s.playEnd_ >= 0f && Time.time < s.playEnd_); } }

		public bool Play() { return clip_ != null && Play(clip_.name); }
		public bool Play(string animation)
		{
			AnimationState lState = this[animation];
			if (lState == null) {
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			Stop();
			float lSpeed = lState.speed == 0f ? 1f : Mathf.Abs(lState.speed);
			lState.playEnd_ = Time.time + (lState.speed < 0f ? lState.time : lState.length - lState.time) / lSpeed;
			return true;
		}
		public void Stop()
		{
			foreach (AnimationState lState in states_) {
				lState.playEnd_ = -1f;
			}
		}
		public void Rewind()
		{
			foreach (AnimationState lState in states_) {
				lState.time = 0f;
			}
		}
	}

	public sealed class Animator : Behaviour
	{
		public void Play(string stateName) {}
	}
}
