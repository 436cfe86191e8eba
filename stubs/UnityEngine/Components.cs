// Plain stand-in for the Unity engine (not Unity): animator, renderers, particles, navigation agent,
// UI text and video player, each doing only its plain part.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>One event of an animation clip: at time, functionName is sent with intParameter.</summary>
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;

        public AnimationEvent(float time, string functionName, int intParameter = 0)
        {
            this.time = time;
            this.functionName = functionName;
            this.intParameter = intParameter;
        }
    }

    /// <summary>
    /// Keeps bools and triggers. Setting a trigger, or a bool to true, that has a clip plays the clip:
    /// each event is sent at its time to the components of this object.
    /// </summary>
    public class Animator : Behaviour
    {
        class Playing
        {
            public string parameter;
            public AnimationEvent[] events;
            public float time;
            public int next;
        }

        readonly Dictionary<string, AnimationEvent[]> clips = new();
        Dictionary<string, bool> bools = new();
        HashSet<string> triggers = new();
        List<Playing> playing = new();

        public void AddClip(string parameter, params AnimationEvent[] events) => clips[parameter] = events;

        public bool GetBool(string name) => bools.GetValueOrDefault(name);

        public void SetBool(string name, bool value)
        {
            if (value && !GetBool(name)) Play(name);
            if (!value) playing.RemoveAll(p => p.parameter == name);
            bools[name] = value;
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            Play(name);
        }

        public void ResetTrigger(string name) => triggers.Remove(name);

        void Play(string parameter)
        {
            if (clips.TryGetValue(parameter, out var events) && !playing.Any(p => p.parameter == parameter))
                playing.Add(new Playing { parameter = parameter, events = events });
        }

        internal override void Tick()
        {
            for (var i = 0; i < playing.Count; i++)
            {
                var clip = playing[i];
                while (clip.next < clip.events.Length && clip.events[clip.next].time <= clip.time)
                {
                    var e = clip.events[clip.next++];
                    foreach (var c in gameObject.components.ToList()) Engine.Send(c, e.functionName, e.intParameter);
                }
                clip.time += Time.deltaTime;
            }
            playing.RemoveAll(p => p.next == p.events.Length);
        }

        internal override void OnCopy()
        {
            bools = new Dictionary<string, bool>(bools);
            triggers = new HashSet<string>(triggers);
            playing = new List<Playing>();
        }
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public bool flipX;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Each frame, unless stopped, moves its object straight toward destination by speed × deltaTime, turned to face its way.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool hasTarget;
        public float speed;
        public bool isStopped;

        public Vector3 destination
        {
            get => target;
            set { target = value; hasTarget = true; }
        }

        public void Stop() => isStopped = true;
        public void Resume() => isStopped = false;

        internal override void Tick()
        {
            if (isStopped || !hasTarget) return;
            var way = target - transform.position;
            var step = speed * Time.deltaTime;
            if (way != default) transform.rotation = new Quaternion { eulerAngles = new Vector3(0, System.MathF.Atan2(way.x, way.z) * 180 / System.MathF.PI, 0) };
            transform.position = way.magnitude <= step ? target : transform.position + way.normalized * step;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.Video
{
    /// <summary>Plays one video frame per frame while active, up to frameCount - 1.</summary>
    public class VideoPlayer : Behaviour
    {
        public long frame = -1;
        ulong length;

        /// <summary>0 until the first frame is shown, as before the video is prepared.</summary>
        public ulong frameCount { get => frame < 0 ? 0 : length; set => length = value; }

        internal override void Tick()
        {
            if (frame < (long)length - 1) frame++;
        }
    }
}
