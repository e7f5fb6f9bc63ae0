// Stand-in for UnityEngine.ParticleSystem: records Play/Stop/Pause/Clear/Emit and whether it plays;
// nothing is emitted or drawn. `main` gives the module holding the usual start settings.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear = 0,
        StopEmitting = 1
    }

    public enum ParticleSystemSimulationSpace
    {
        Local = 0,
        World = 1,
        Custom = 2
    }

    public struct ParticleSystemMinMaxCurve
    {
        public ParticleSystemMinMaxCurve(float constant)
        {
            this.constant = constant;
        }

        public float constant { get; set; }

        public static implicit operator ParticleSystemMinMaxCurve(float constant)
        {
            return new ParticleSystemMinMaxCurve(constant);
        }
    }

    public struct ParticleSystemMinMaxGradient
    {
        public ParticleSystemMinMaxGradient(Color color)
        {
            this.color = color;
        }

        public Color color { get; set; }

        public static implicit operator ParticleSystemMinMaxGradient(Color color)
        {
            return new ParticleSystemMinMaxGradient(color);
        }
    }

    public sealed class ParticleSystem : Component
    {
        // The settings "module"; a view on its particle system, as in Unity.
        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float duration { get { return system.settings.duration; } set { system.settings.duration = value; } }
            public bool loop { get { return system.settings.loop; } set { system.settings.loop = value; } }
            public bool playOnAwake { get { return system.settings.playOnAwake; } set { system.settings.playOnAwake = value; } }
            public ParticleSystemMinMaxCurve startDelay { get { return system.settings.startDelay; } set { system.settings.startDelay = value; } }
            public ParticleSystemMinMaxCurve startLifetime { get { return system.settings.startLifetime; } set { system.settings.startLifetime = value; } }
            public ParticleSystemMinMaxCurve startSpeed { get { return system.settings.startSpeed; } set { system.settings.startSpeed = value; } }
            public ParticleSystemMinMaxCurve startSize { get { return system.settings.startSize; } set { system.settings.startSize = value; } }
            public ParticleSystemMinMaxGradient startColor { get { return system.settings.startColor; } set { system.settings.startColor = value; } }
            public float simulationSpeed { get { return system.settings.simulationSpeed; } set { system.settings.simulationSpeed = value; } }
            public ParticleSystemSimulationSpace simulationSpace { get { return system.settings.simulationSpace; } set { system.settings.simulationSpace = value; } }
            public int maxParticles { get { return system.settings.maxParticles; } set { system.settings.maxParticles = value; } }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public bool enabled { get { return system.settings.emissionEnabled; } set { system.settings.emissionEnabled = value; } }
            public ParticleSystemMinMaxCurve rateOverTime { get { return system.settings.rateOverTime; } set { system.settings.rateOverTime = value; } }
        }

        [System.Serializable]
        internal sealed class Settings
        {
            public float duration = 5f;
            public bool loop = true;
            public bool playOnAwake = true;
            public ParticleSystemMinMaxCurve startDelay;
            public ParticleSystemMinMaxCurve startLifetime = 5f;
            public ParticleSystemMinMaxCurve startSpeed = 5f;
            public ParticleSystemMinMaxCurve startSize = 1f;
            public ParticleSystemMinMaxGradient startColor = Color.white;
            public float simulationSpeed = 1f;
            public ParticleSystemSimulationSpace simulationSpace;
            public int maxParticles = 1000;
            public bool emissionEnabled = true;
            public ParticleSystemMinMaxCurve rateOverTime = 10f;
        }

        [SerializeField] internal Settings settings = new Settings();

        private readonly List<string> calls = new List<string>();
        private bool playing;
        private bool paused;

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public bool isPlaying { get { return playing; } }
        public bool isPaused { get { return paused; } }
        public bool isStopped { get { return !playing && !paused; } }
        public bool isEmitting { get { return playing; } }
        public int particleCount { get { return 0; } }
        public float time { get; set; }

        // Everything the particle system was told, oldest first.
        public IReadOnlyList<string> Calls { get { return calls; } }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            calls.Add("Play");
            playing = true;
            paused = false;
            if (withChildren)
            {
                foreach (ParticleSystem child in ChildSystems())
                    child.Play(false);
            }
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);
        }

        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            calls.Add("Stop");
            playing = false;
            paused = false;
            if (withChildren)
            {
                foreach (ParticleSystem child in ChildSystems())
                    child.Stop(false, stopBehavior);
            }
        }

        public void Pause() { Pause(true); }

        public void Pause(bool withChildren)
        {
            calls.Add("Pause");
            if (playing)
            {
                playing = false;
                paused = true;
            }
        }

        public void Clear() { Clear(true); }

        public void Clear(bool withChildren)
        {
            calls.Add("Clear");
        }

        public void Emit(int count)
        {
            calls.Add("Emit " + count);
        }

        public void Simulate(float t)
        {
            calls.Add("Simulate");
        }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            Simulate(t);
        }

        public bool IsAlive()
        {
            return playing;
        }

        public bool IsAlive(bool withChildren)
        {
            return playing;
        }

        private List<ParticleSystem> ChildSystems()
        {
            List<ParticleSystem> list = new List<ParticleSystem>(GetComponentsInChildren<ParticleSystem>(true));
            list.Remove(this);
            return list;
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
    }
}
