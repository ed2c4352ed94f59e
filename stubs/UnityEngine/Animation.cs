// Stand-in for Unity's legacy animation (UnityEngine): Animation, AnimationState, AnimationClip, AnimationEvent,
// WrapMode, PlayMode and AnimationPlayMode. Nothing is drawn, so a state's pose is just its time. Time runs by
// speed × Time.deltaTime once a frame; each clip event the time passes, forwards or backwards, is sent to the
// animation's object after the advance. Clips are shared assets; states belong to one Animation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public enum WrapMode {
		Once = 1,
		Loop = 2,
		PingPong = 4
	}

	public enum PlayMode {
		StopSameLayer = 0
	}

	public enum AnimationPlayMode {
		Stop = 0
	}

	/// A call a clip makes at a time: functionName is sent to the animation's object with the one argument set.
	public sealed class AnimationEvent {

		public float time { get; set; }
		public string functionName { get; set; }
		public string stringParameter { get; set; }
		public float floatParameter { get; set; }
		public int intParameter { get; set; }
		public Object objectReferenceParameter { get; set; }

		/// The parameter the layout set, or null when none was.
		internal object Argument {
			get {
				if (!ReferenceEquals(objectReferenceParameter, null)) {
					return objectReferenceParameter;
				}
				if (!string.IsNullOrEmpty(stringParameter)) {
					return stringParameter;
				}
				if (floatParameter != 0f) {
					return floatParameter;
				}
				return intParameter != 0 ? (object)intParameter : null;
			}
		}
	}

	public class AnimationClip : Object {

		private readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
		private float clipLength;

		/// Stand-in only: Unity takes a clip's length from its curves, which the stand-in has none of.
		public AnimationClip(string name, float length) {
			this.name = name;
			clipLength = length;
		}

		public float length {
			get { return clipLength; }
		}

		public WrapMode wrapMode { get; set; }

		/// Adds an event, kept in time order (after events at the same time).
		public void AddEvent(AnimationEvent evt) {
			int i = eventList.Count;
			while (i > 0 && eventList[i - 1].time > evt.time) {
				i--;
			}
			eventList.Insert(i, evt);
		}

		internal List<AnimationEvent> Events {
			get { return eventList; }
		}
	}

	/// One clip on one Animation: its time, speed and whether it plays (enabled).
	public sealed class AnimationState {

		/// Times this close count as equal, so frame steps that add up to an event's or the end's time reach it.
		private const float Epsilon = 1e-4f;

		private float at;
		internal bool fromStart;    // started forward from 0 by Play: events at 0 fire on the first advance
		internal int direction = 1; // PingPong: -1 while running back

		internal AnimationState(string name, AnimationClip clip) {
			this.name = name;
			this.clip = clip;
			speed = 1f;
		}

		public string name { get; set; }
		public AnimationClip clip { get; private set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public float speed { get; set; }

		public float length {
			get { return clip != null ? clip.length : 0f; }
		}

		/// Setting the time fires no events, neither now nor for the time jumped over.
		public float time {
			get { return at; }
			set {
				at = value;
				fromStart = false;
			}
		}

		public float normalizedTime {
			get { return length > 0f ? at / length : 0f; }
			set { time = value * length; }
		}

		internal WrapMode Wrap {
			get { return clip != null ? clip.wrapMode : WrapMode.Once; }
		}

		/// Moves the time by speed × deltaTime, adding the events passed to fired in the order passed. A state
		/// that neither loops nor ping-pongs stops at its end (or at 0 running back), keeping that time.
		internal void Advance(float deltaTime, List<AnimationEvent> fired) {
			float end = length;
			bool forward = speed * direction > 0f;
			float rest = Math.Abs(speed * deltaTime);
			float t = at;
			bool inclusive = fromStart;
			fromStart = false;
			while (true) {
				float target = forward ? t + rest : t - rest;
				if (forward ? target < end - Epsilon : target > Epsilon) {
					Collect(t, target, forward, inclusive, fired);
					at = target;
					return;
				}
				float edge = forward ? end : 0f;
				Collect(t, edge, forward, inclusive, fired);
				rest = Math.Max(0f, forward ? target - end : -target);
				WrapMode mode = Wrap;
				if (end <= Epsilon || (mode != WrapMode.Loop && mode != WrapMode.PingPong)) {
					at = edge;
					enabled = false;
					return;
				}
				if (mode == WrapMode.Loop) {
					t = end - edge;
					inclusive = true;
				} else {
					t = edge;
					direction = -direction;
					forward = !forward;
					inclusive = false;
				}
			}
		}

		private void Collect(float from, float to, bool forward, bool inclusive, List<AnimationEvent> fired) {
			if (clip == null) {
				return;
			}
			List<AnimationEvent> events = clip.Events;
			for (int n = 0; n < events.Count; n++) {
				AnimationEvent e = events[forward ? n : events.Count - 1 - n];
				bool passed = forward ? e.time > from + Epsilon && e.time <= to + Epsilon : e.time < from - Epsilon && e.time >= to - Epsilon;
				if (passed || (inclusive && Math.Abs(e.time - from) <= Epsilon)) {
					fired.Add(e);
				}
			}
		}
	}

	public sealed class Animation : Behaviour, IEnumerable {

		private List<AnimationState> states = new List<AnimationState>();
		private AnimationClip defaultClip;
		private bool autoPlay = true;

		/// The default clip. Setting a clip no state holds adds a state for it under the clip's name.
		public AnimationClip clip {
			get { return defaultClip; }
			set {
				defaultClip = value;
				if (value != null && !states.Exists(s => s.clip == value)) {
					AddClip(value, value.name);
				}
			}
		}

		public bool playAutomatically {
			get { return autoPlay; }
			set { autoPlay = value; }
		}

		public bool isPlaying {
			get { return states.Exists(s => s.enabled); }
		}

		public AnimationState this[string name] {
			get { return states.Find(s => s.name == name); }
		}

		public IEnumerator GetEnumerator() {
			return states.ToArray().GetEnumerator();
		}

		public bool IsPlaying(string name) {
			AnimationState state = this[name];
			return state != null && state.enabled;
		}

		/// Plays the default clip.
		public bool Play() {
			if (defaultClip == null) {
				return false;
			}
			AnimationState state = states.Find(s => s.clip == defaultClip && s.name == defaultClip.name) ?? states.Find(s => s.clip == defaultClip);
			return state != null && PlayState(state);
		}

		public bool Play(string animation) {
			return Play(animation, PlayMode.StopSameLayer);
		}

		/// Plays the named state and stops the others (the stand-in has one layer).
		public bool Play(string animation, PlayMode mode) {
			AnimationState state = this[animation];
			if (state == null) {
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			return PlayState(state);
		}

		public bool Play(string animation, AnimationPlayMode mode) {
			return Play(animation, PlayMode.StopSameLayer);
		}

		/// A playing state goes on from where it is. A stopped one starts from its time, except that at its
		/// end it starts again from 0, or from the end when its speed is negative.
		private bool PlayState(AnimationState state) {
			foreach (AnimationState other in states) {
				if (other != state && other.enabled) {
					StopState(other);
				}
			}
			if (!state.enabled) {
				if (state.speed >= 0f && state.time >= state.length) {
					state.time = 0f;
				} else if (state.speed < 0f && state.time <= 0f) {
					state.time = state.length;
				}
				state.fromStart = state.speed >= 0f && state.time <= 0f;
				state.direction = 1;
				state.enabled = true;
			}
			state.weight = 1f;
			return true;
		}

		/// Stops every state and rewinds it to 0, as Unity does.
		public void Stop() {
			foreach (AnimationState state in states) {
				StopState(state);
			}
		}

		private static void StopState(AnimationState state) {
			state.enabled = false;
			state.time = 0f;
		}

		/// Applies the poses of the playing states now. A pose is only a time here, so there is nothing to
		/// apply, and no event fires.
		public void Sample() {
		}

		/// Adds a state named newName for the clip; a state of that name already there is replaced.
		public void AddClip(AnimationClip clip, string newName) {
			if (clip == null) {
				return;
			}
			AnimationState state = new AnimationState(newName, clip);
			int i = states.FindIndex(s => s.name == newName);
			if (i >= 0) {
				states[i] = state;
			} else {
				states.Add(state);
			}
		}

		public void RemoveClip(string clipName) {
			states.RemoveAll(s => s.name == clipName);
		}

		public AnimationClip GetClip(string name) {
			AnimationState state = this[name];
			return state != null ? state.clip : null;
		}

		private void OnEnable() {
			if (autoPlay) {
				Play();
			}
		}

		internal override void EngineUpdate() {
			List<AnimationEvent> fired = new List<AnimationEvent>();
			foreach (AnimationState state in states.ToArray()) {
				if (state.enabled && state.speed != 0f) {
					state.Advance(Time.deltaTime, fired);
				}
			}
			foreach (AnimationEvent e in fired) {
				if (string.IsNullOrEmpty(e.functionName)) {
					continue;
				}
				gameObject.SendMessage(e.functionName, e.Argument, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// An Instantiate'd copy shares the clips but gets states of its own, fresh (time 0, stopped).
		internal override void EngineCopied(Component original) {
			List<AnimationState> copied = new List<AnimationState>();
			foreach (AnimationState state in ((Animation)original).states) {
				AnimationState copy = new AnimationState(state.name, state.clip);
				copy.speed = state.speed;
				copied.Add(copy);
			}
			states = copied;
		}
	}
}
