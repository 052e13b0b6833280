// Stand-in for UnityEngine.Animator, RuntimeAnimatorController, AnimationClip, AnimatorStateInfo,
// AnimatorControllerParameter and their enums. There is no state machine: the scene builder (the art's part)
// gives the animator clips (a name, a length, looping or not, and animation events) and says which trigger or
// bool parameter plays which clip; a state name equal to a clip name plays that clip. A trigger, a bool set to
// true, or Play(name) starts its clip at once; each frame the playing clip advances and sends the events it
// passes with SendMessage to the animator's object; a clip that does not loop goes back to the default clip
// (the first one added) at its end. Unknown parameter and state names are ignored (Unity only warns).
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private static readonly Action step = Step;
        private static readonly Registry<Animator> playing = new Registry<Animator>(Engine.AnimationHooks, step);

        private RuntimeAnimatorController controller;
        private AnimatorUpdateMode updateModeValue = AnimatorUpdateMode.Normal;
        [NonSerialized] private AnimationClip clip;
        [NonSerialized] private float clipTime;
        [NonSerialized] private int generation;
        [NonSerialized] private Dictionary<string, bool> bools;
        [NonSerialized] private HashSet<string> triggers;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
        }

        public AnimatorUpdateMode updateMode
        {
            set { updateModeValue = value; }
        }

        public AnimatorControllerParameter[] parameters
        {
            get { return controller == null ? new AnimatorControllerParameter[0] : controller.parameters.ToArray(); }
        }

        public void SetTrigger(string name)
        {
            AnimatorControllerParameter p = Parameter(name, AnimatorControllerParameterType.Trigger);
            if (p == null) return;
            AnimationClip bound = controller.BoundClip(name);
            if (bound != null) Start(bound);
            else Triggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
            if (triggers != null) triggers.Remove(name);
        }

        public void SetBool(string name, bool value)
        {
            AnimatorControllerParameter p = Parameter(name, AnimatorControllerParameterType.Bool);
            if (p == null) return;
            bool old = GetBool(name);
            Bools[name] = value;
            AnimationClip bound = controller.BoundClip(name);
            if (bound == null || old == value) return;
            if (value) Start(bound);
            else if (clip == bound) Start(controller.DefaultClip);
        }

        public bool GetBool(string name)
        {
            bool value;
            if (bools != null && bools.TryGetValue(name, out value)) return value;
            AnimatorControllerParameter p = Parameter(name, AnimatorControllerParameterType.Bool);
            return p != null && p.defaultBool;
        }

        /// <summary>Plays the clip of that state name from its start.</summary>
        public void Play(string stateName)
        {
            if (controller == null) return;
            AnimationClip c = controller.StateClip(stateName);
            if (c != null) Start(c);
        }

        /// <summary>Back to the default clip, with the parameters at their defaults.</summary>
        public void Rebind()
        {
            bools = null;
            triggers = null;
            Start(controller == null ? null : controller.DefaultClip);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (clip == null) return new AnimatorStateInfo(0f);
            return new AnimatorStateInfo(clip.length);
        }

        // ---- for the host (the art's part) ----

        /// <summary>For the host: adds a clip (the first one added is the default state); its name is also its state name.</summary>
        public AnimationClip AddClip(string clipName, float length, bool loop, params AnimationEventSpec[] events)
        {
            if (controller == null)
            {
                controller = new RuntimeAnimatorController();
                controller.name = name;
            }
            AnimationClip c = controller.AddClip(clipName, length, loop, events);
            if (clip == null && isActiveAndEnabled) Start(controller.DefaultClip);
            return c;
        }

        /// <summary>For the host: declares a trigger parameter that plays the named clip.</summary>
        public void BindParameter(string parameter, string clipName) { BindParameter(parameter, AnimatorControllerParameterType.Trigger, clipName); }

        /// <summary>For the host: declares a trigger or bool parameter; setting it (a bool to true) plays the named clip (null: none).</summary>
        public void BindParameter(string parameter, AnimatorControllerParameterType type, string clipName)
        {
            if (controller == null) controller = new RuntimeAnimatorController();
            controller.Declare(parameter, type, clipName);
        }

        // ---- the engine's part ----

        private Dictionary<string, bool> Bools { get { return bools ?? (bools = new Dictionary<string, bool>()); } }
        private HashSet<string> Triggers { get { return triggers ?? (triggers = new HashSet<string>()); } }

        private AnimatorControllerParameter Parameter(string name, AnimatorControllerParameterType type)
        {
            if (controller == null) return null;
            foreach (AnimatorControllerParameter p in controller.parameters)
            {
                if (p.name == name && p.type == type) return p;
            }
            return null;
        }

        private void Start(AnimationClip c)
        {
            clip = c;
            clipTime = 0f;
            generation++;
        }

        internal override void EngineEnable()
        {
            Rebind();
            playing.Add(this);
        }

        internal override void EngineDisable()
        {
            playing.Remove(this);
            Rebind();
        }

        internal override void EngineDestroy() { playing.Remove(this); }

        private static void Step()
        {
            foreach (Animator a in playing.Live())
            {
                if (!a.isActiveAndEnabled) continue;
                float dt = a.updateModeValue == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
                a.Advance(dt);
            }
        }

        /// <summary>Moves the playing clip on, sending the events it passes; stops if an event changes the state.</summary>
        private void Advance(float dt)
        {
            if (clip == null || dt <= 0f || (!clip.loop && clipTime >= clip.length && clipTime > 0f)) return;
            int startedAs = generation;
            AnimationClip c = clip;
            float from = clipTime;
            float to = clipTime + dt;
            if (c.loop && c.length > 0f)
            {
                for (int lap = 0; lap < 1000; lap++)
                {
                    float end = Math.Min(to, c.length);
                    if (!Fire(c, from, end, false, startedAs)) return;
                    if (to < c.length) break;
                    from = 0f;
                    to -= c.length;
                }
                clipTime = to;
                return;
            }
            if (to < c.length)
            {
                if (Fire(c, from, to, false, startedAs)) clipTime = to;
                return;
            }
            if (!Fire(c, from, c.length, true, startedAs)) return;
            AnimationClip fallback = controller == null ? null : controller.DefaultClip;
            if (fallback != null && fallback != c) Start(fallback);
            else clipTime = c.length;
        }

        private bool Fire(AnimationClip c, float from, float to, bool inclusive, int startedAs)
        {
            foreach (AnimationEventSpec e in c.events)
            {
                if (e.time < from || e.time > to || (!inclusive && e.time == to)) continue;
                if (!isActiveAndEnabled || generation != startedAs) return false;
                Messages.Send(gameObject, e.functionName, e.argument, e.argument != null, SendMessageOptions.RequireReceiver);
                if (generation != startedAs) return false;
            }
            return isActiveAndEnabled && generation == startedAs;
        }
    }

    /// <summary>The asset an Animator plays: its clips and parameters (the host fills it through the Animator).</summary>
    public class RuntimeAnimatorController : Object
    {
        internal readonly List<AnimationClip> clips = new List<AnimationClip>();
        internal readonly List<AnimatorControllerParameter> parameters = new List<AnimatorControllerParameter>();
        internal readonly Dictionary<string, string> parameterClips = new Dictionary<string, string>();

        public AnimationClip[] animationClips { get { return clips.ToArray(); } }

        internal AnimationClip DefaultClip { get { return clips.Count > 0 ? clips[0] : null; } }

        internal AnimationClip AddClip(string clipName, float length, bool loop, AnimationEventSpec[] events)
        {
            AnimationClip c = new AnimationClip();
            c.name = clipName;
            c.length = length;
            c.loop = loop;
            if (events != null) c.events.AddRange(events);
            c.events.Sort((x, y) => x.time.CompareTo(y.time));
            clips.RemoveAll(old => old.name == clipName);
            clips.Add(c);
            return c;
        }

        internal void Declare(string parameter, AnimatorControllerParameterType type, string clipName)
        {
            parameters.RemoveAll(p => p.name == parameter);
            parameters.Add(new AnimatorControllerParameter { name = parameter, type = type });
            if (clipName != null) parameterClips[parameter] = clipName;
            else parameterClips.Remove(parameter);
        }

        internal AnimationClip ClipNamed(string clipName)
        {
            foreach (AnimationClip c in clips)
            {
                if (c.name == clipName) return c;
            }
            return null;
        }

        internal AnimationClip BoundClip(string parameter)
        {
            string clipName;
            return parameterClips.TryGetValue(parameter, out clipName) ? ClipNamed(clipName) : null;
        }

        internal AnimationClip StateClip(string stateName)
        {
            return ClipNamed(stateName);
        }
    }

    public class AnimationClip : Object
    {
        private float lengthValue;
        internal bool loop;
        internal readonly List<AnimationEventSpec> events = new List<AnimationEventSpec>();

        /// <summary>The clip's length in seconds.</summary>
        public float length
        {
            get { return lengthValue; }
            internal set { lengthValue = value; }
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly float lengthValue;

        internal AnimatorStateInfo(float length)
        {
            lengthValue = length;
        }

        /// <summary>The playing clip's length in seconds.</summary>
        public float length { get { return lengthValue; } }
    }

    public class AnimatorControllerParameter
    {
        public string name = string.Empty;
        public AnimatorControllerParameterType type;
        public bool defaultBool;
    }

    public enum AnimatorControllerParameterType
    {
        Bool = 4,
        Trigger = 9
    }

    public enum AnimatorUpdateMode
    {
        Normal = 0,
        UnscaledTime = 2
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>For the host: an animation event on a clip, a function sent by name at a time (with an optional argument).</summary>
    public sealed class AnimationEventSpec
    {
        public readonly float time;
        public readonly string functionName;
        public readonly object argument;

        public AnimationEventSpec(float time, string functionName) : this(time, functionName, null) { }

        public AnimationEventSpec(float time, string functionName, object argument)
        {
            this.time = time;
            this.functionName = functionName;
            this.argument = argument;
        }
    }
}
