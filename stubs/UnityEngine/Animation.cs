// Stand-in of Unity's legacy Animation and its audio objects: clips are names with a length (blank: 1 s), states advance
// with time so IsPlaying ends; audio keeps play state, volume and clip. Leaves out curves, blending weights and sound output.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode;
		public AnimationClip() { }
		internal AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		internal Animation owner;
		internal bool queued;
		public AnimationClip clip;
		public string name;
		public bool enabled;
		public float time;
		public float speed = 1;
		public float weight;
		public int layer;
		public WrapMode wrapMode;
		public float length { get { return clip == null ? 1 : clip.length; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
		internal WrapMode Mode { get { return wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode != WrapMode.Default ? owner.wrapMode : clip != null ? clip.wrapMode : WrapMode.Default; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return new List<AnimationState>(states).GetEnumerator(); }

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			RemoveClip(newName);
			AnimationState s = new AnimationState();
			s.owner = this; s.clip = clip; s.name = newName;
			states.Add(s);
		}
		public void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }
		public void RemoveClip(AnimationClip clip) { states.RemoveAll(s => s.clip == clip); }

		AnimationState Get(string name)
		{
			AnimationState s = this[name];
			if (s == null) Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!");
			return s;
		}
		void Start(AnimationState s) { s.enabled = true; s.queued = false; s.time = s.speed < 0 ? s.length : 0; s.weight = 1; }
		void StopOthers(AnimationState s, PlayMode mode)
		{
			foreach (AnimationState o in states)
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0; }
		}

		public bool Play() { return clip != null ? Play(clip.name) : states.Count > 0 && Play(states[0].name); }
		public bool Play(PlayMode mode) { return clip != null ? Play(clip.name, mode) : states.Count > 0 && Play(states[0].name, mode); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = Get(animation);
			if (s == null) return false;
			StopOthers(s, mode);
			Start(s);
			return true;
		}
		/// <summary>
		/// fadeLength is ignored and the switch is instant at weight 1, unlike Unity, which fades
		/// the other clips out over the fade time.
		/// </summary>
		public void CrossFade(string animation) { Play(animation, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength) { Play(animation, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
		public void Blend(string animation) { Blend(animation, 1, 0.3f); }
		public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
		/// <summary>
		/// The weight is set at once and fadeLength is ignored, unlike Unity, which moves the
		/// weight toward targetWeight over that time.
		/// </summary>
		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState s = Get(animation);
			if (s == null) return;
			if (!s.enabled) Start(s);
			s.weight = targetWeight;
		}
		public AnimationState CrossFadeQueued(string animation) { return Queue(animation, QueueMode.CompleteOthers); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return Queue(animation, QueueMode.CompleteOthers); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return Queue(animation, queue); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) { return Queue(animation, queue); }
		/// <summary>
		/// Returns and queues the existing state and ignores the play mode, unlike Unity, which
		/// plays a queued copy of the state.
		/// </summary>
		AnimationState Queue(string animation, QueueMode queue)
		{
			AnimationState s = Get(animation);
			if (s == null) return null;
			if (queue == QueueMode.PlayNow || !isPlaying) { Play(animation); return s; }
			s.queued = true;
			return s;
		}

		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.queued = false; s.time = 0; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.queued = false; s.time = 0; } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		public bool isPlaying { get { foreach (AnimationState s in states) if (s.enabled) return true; return false; } }

		internal override void EngineAwake()
		{
			if (clip != null && this[clip.name] == null) AddClip(clip, clip.name);
			if (playAutomatically && clip != null) Play(clip.name);
		}

		internal override void CopyStateTo(Component dst, Dictionary<Object, Object> map)
		{
			Animation a = (Animation)dst;
			a.clip = clip; a.playAutomatically = playAutomatically; a.wrapMode = wrapMode; a.enabled = enabled;
			foreach (AnimationState s in states)
			{
				a.AddClip(s.clip, s.name);
				AnimationState n = a[s.name];
				n.wrapMode = s.wrapMode; n.speed = s.speed; n.layer = s.layer;
			}
		}

		// Advances playing states by the frame's time; Once/Default clips stop at their end, queued ones follow.
		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				WrapMode m = s.Mode;
				if (m == WrapMode.Loop || m == WrapMode.PingPong || m == WrapMode.ClampForever) continue;
				if (s.time >= s.length || s.time < 0) { s.enabled = false; s.time = 0; }
			}
			if (!isPlaying)
			{
				AnimationState next = states.Find(s => s.queued);
				if (next != null) Play(next.name);
			}
		}

		internal static void AdvanceAll()
		{
			foreach (Object o in World.FindObjectsOfType(typeof(Animation)))
			{
				Animation a = (Animation)o;
				if (a.enabled) a.Advance(Time.deltaTime);
			}
		}
	}

	public class AudioClip : Object
	{
		public float length = 1;
		public AudioClip() { }
		internal AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool playOnAwake = true;
		float startedAt = -1;
		float pausedAt = -1;
		/// <summary>
		/// While the source is paused, time here keeps growing, unlike Unity, where a paused
		/// source's time stands still.
		/// </summary>
		public float time { get { return startedAt < 0 ? 0 : Now() - startedAt; } set { if (startedAt >= 0) startedAt = Now() - value; } }
		static float Now() { return Time.realtimeSinceStartup; }
		float Length { get { return clip == null ? 1 : clip.length; } }
		public bool isPlaying
		{
			get
			{
				if (startedAt < 0 || pausedAt >= 0) return false;
				if (loop) return true;
				if (Now() - startedAt >= Length) { startedAt = -1; return false; }
				return true;
			}
		}
		public void Play() { startedAt = Now(); pausedAt = -1; }
		public void Stop() { startedAt = -1; pausedAt = -1; }
		public void Pause() { if (startedAt >= 0 && pausedAt < 0) pausedAt = Now(); }
		internal override void EngineAwake() { if (playOnAwake && clip != null && enabled) Play(); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		/// <summary>
		/// This flag is only stored and no AudioSource reads it, unlike Unity, where setting it
		/// pauses the audio sources.
		/// </summary>
		public static bool pause;
	}
}
