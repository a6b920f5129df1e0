// Stand-in for the Unity engine: the components and attributes the game calls, holding their values and
// drawing nothing.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here; Unity's HeaderAttribute keeps it in its header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public sealed class ParticleSystem : Component
    {
        private MinMaxCurve _startLifetime, _startSize, _startSpeed, _rateOverTime;
        private int _maxParticles;
        private bool _emissionEnabled;
        private Burst[] _bursts = new Burst[0];
        private float _angle, _radius;

        public bool isPlaying { get; private set; }
        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public ShapeModule shape => new ShapeModule(this);

        /// <summary>
        /// Play and Stop only set isPlaying; unlike Unity, no particles are emitted or simulated.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public struct MinMaxCurve
        {
            /// <summary>
            /// No curve mode is kept here; in Unity a MinMaxCurve's mode decides which of these
            /// values it uses.
            /// </summary>
            public float constant, constantMin, constantMax;

            public static implicit operator MinMaxCurve(float value) =>
                new MinMaxCurve { constant = value, constantMin = value, constantMax = value };
        }

        public struct Burst
        {
            public float time;
            public short minCount, maxCount;

            public Burst(float time, short minCount, short maxCount)
            {
                this.time = time;
                this.minCount = minCount;
                this.maxCount = maxCount;
            }
        }

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system) { _system = system; }

            public MinMaxCurve startLifetime { get => _system._startLifetime; set => _system._startLifetime = value; }
            public MinMaxCurve startSize { get => _system._startSize; set => _system._startSize = value; }
            public MinMaxCurve startSpeed { get => _system._startSpeed; set => _system._startSpeed = value; }
            public int maxParticles { get => _system._maxParticles; set => _system._maxParticles = value; }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem _system;

            internal EmissionModule(ParticleSystem system) { _system = system; }

            public bool enabled { get => _system._emissionEnabled; set => _system._emissionEnabled = value; }
            public MinMaxCurve rateOverTime { get => _system._rateOverTime; set => _system._rateOverTime = value; }
            public void SetBursts(Burst[] bursts) => _system._bursts = (Burst[])bursts.Clone();
        }

        public struct ShapeModule
        {
            private readonly ParticleSystem _system;

            internal ShapeModule(ParticleSystem system) { _system = system; }

            public float angle { get => _system._angle; set => _system._angle = value; }
            public float radius { get => _system._radius; set => _system._radius = value; }
        }
    }

    public sealed class Animator : Behaviour
    {
        /// <summary>
        /// Play does nothing in this stub; Unity's Animator switches to the named state.
        /// </summary>
        public void Play(string stateName)
        {
        }
    }

    public sealed class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true for good here, while Unity's AudioSource clears it once the clip
        /// has finished.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public sealed class Collision
    {
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector3[] normals { get; private set; } = new Vector3[0];

        /// <summary>Each vertex normal is the normalized sum of the normals of the triangles that use it.</summary>
        public void RecalculateNormals()
        {
            Vector3[] sums = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                Vector3 a = vertices[triangles[i]], b = vertices[triangles[i + 1]], c = vertices[triangles[i + 2]];
                Vector3 face = Vector3.Cross(b - a, c - a);
                for (int k = 0; k < 3; k++) sums[triangles[i + k]] += face;
            }
            for (int i = 0; i < sums.Length; i++) sums[i] = sums[i].normalized;
            normals = sums;
        }
    }
}
