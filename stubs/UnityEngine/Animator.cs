// Stand-in for the Unity engine, not the engine itself: an animator whose states the host gives, and state machine behaviours.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationClip : Object { }

	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
	}

	public struct AnimatorStateInfo
	{
		internal string name;

		public float normalizedTime { get; internal set; }

		/// <summary>
		/// In this stub only the bare state name matches. Unity's IsName also accepts the
		/// layer-qualified path.
		/// </summary>
		public bool IsName(string stateName) { return name == stateName; }
	}

	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	/// <summary>
	/// Stays in its state until another state's condition holds; the first state added is entered
	/// first. A trigger clears when it moves the animator.
	/// </summary>
	public class Animator : Behaviour
	{
		class State
		{
			public string name;
			public float length;
			public Func<Animator, bool> when;
			public StateMachineBehaviour[] behaviours;
		}

		readonly List<State> states = new List<State>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		readonly HashSet<string> triggers = new HashSet<string>();
		readonly List<string> read = new List<string>();
		State current;
		float time;

		public float speed { get; set; } = 1;

		/// <summary>The host's part: a state whose clip has the state's name.</summary>
		public Animator AddState(string name, float length, Func<Animator, bool> when, params StateMachineBehaviour[] behaviours)
		{
			states.Add(new State { name = name, length = length, when = when, behaviours = behaviours });
			return this;
		}

		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetInteger(string name, int value) { ints[name] = value; }
		public void SetTrigger(string name) { triggers.Add(name); }
		public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }

		public bool GetBool(string name)
		{
			read.Add(name);
			return triggers.Contains(name) || (bools.TryGetValue(name, out bool v) && v);
		}

		public void Play(string stateName) { Play(stateName, -1, 0); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			State s = states.FirstOrDefault(x => x.name == stateName);
			if (s != null) Enter(s, normalizedTime);
		}

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			return current == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = new AnimationClip { name = current.name } } };
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return current == null ? new AnimatorStateInfo() : new AnimatorStateInfo { name = current.name, normalizedTime = current.length > 0 ? time / current.length : 1 };
		}

		void Enter(State s, float normalizedTime)
		{
			if (current != null)
				foreach (var b in current.behaviours) b.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0);
			current = s;
			time = normalizedTime * s.length;
			foreach (var b in s.behaviours) b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
		}

		internal void Step(float dt)
		{
			if (states.Count == 0) return;
			if (current == null)
			{
				Enter(states[0], 0);
				return;
			}
			// Any state whose condition holds is entered from any other state, first added first,
			// with no blending or exit time. In Unity, only transitions drawn in the controller
			// move the animator. A state with no condition is reached only as the first state or
			// through Play.
			foreach (var s in states.Where(s => s != current && s.when != null))
			{
				read.Clear();
				if (!s.when(this)) continue;
				triggers.ExceptWith(read);
				Enter(s, 0);
				read.Clear();
				return;
			}
			time += dt * speed;
			foreach (var b in current.behaviours) b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0);
			read.Clear();
		}
	}
}
