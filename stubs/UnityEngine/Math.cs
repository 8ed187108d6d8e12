// Stand-in for the Unity engine: vector, rotation, colour and number types with Unity's value semantics.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float _X, float _Y) { x = _X; y = _Y; }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public static Vector2 down => new Vector2(0, -1);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);

        public float sqrMagnitude => x * x + y * y;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public Vector2 normalized { get { float l_Mag = magnitude; return l_Mag > 1e-5f ? this / l_Mag : zero; } }

        public static float Distance(Vector2 _A, Vector2 _B) => (_A - _B).magnitude;

        public static Vector2 operator +(Vector2 _A, Vector2 _B) => new Vector2(_A.x + _B.x, _A.y + _B.y);
        public static Vector2 operator -(Vector2 _A, Vector2 _B) => new Vector2(_A.x - _B.x, _A.y - _B.y);
        public static Vector2 operator *(Vector2 _A, float _D) => new Vector2(_A.x * _D, _A.y * _D);
        public static Vector2 operator /(Vector2 _A, float _D) => new Vector2(_A.x / _D, _A.y / _D);
        public static bool operator ==(Vector2 _A, Vector2 _B) => (_A - _B).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector2 _A, Vector2 _B) => !(_A == _B);
        public static implicit operator Vector3(Vector2 _V) => new Vector3(_V.x, _V.y, 0);
        public static implicit operator Vector2(Vector3 _V) => new Vector2(_V.x, _V.y);
        public override bool Equals(object _Other) => _Other is Vector2 l_V && l_V == this;
        public override int GetHashCode() => HashCode.Combine(x, y);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float _X, float _Y, float _Z) { x = _X; y = _Y; z = _Z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);

        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public Vector3 normalized { get { float l_Mag = magnitude; return l_Mag > 1e-5f ? this / l_Mag : zero; } }

        public static float Dot(Vector3 _A, Vector3 _B) => _A.x * _B.x + _A.y * _B.y + _A.z * _B.z;
        public static Vector3 Cross(Vector3 _A, Vector3 _B) => new Vector3(_A.y * _B.z - _A.z * _B.y, _A.z * _B.x - _A.x * _B.z, _A.x * _B.y - _A.y * _B.x);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Scale(Vector3 _A, Vector3 _B) => new Vector3(_A.x * _B.x, _A.y * _B.y, _A.z * _B.z);
        public static Vector3 Lerp(Vector3 _A, Vector3 _B, float _T) { _T = Mathf.Clamp01(_T); return _A + (_B - _A) * _T; }
        public static float Angle(Vector3 _From, Vector3 _To)
        {
            float l_Denominator = (float)Math.Sqrt(_From.sqrMagnitude * _To.sqrMagnitude);
            if (l_Denominator < 1e-15f) return 0f;
            return (float)Math.Acos(Mathf.Clamp(Dot(_From, _To) / l_Denominator, -1f, 1f)) * Mathf.Rad2Deg;
        }

        public static Vector3 operator +(Vector3 _A, Vector3 _B) => new Vector3(_A.x + _B.x, _A.y + _B.y, _A.z + _B.z);
        public static Vector3 operator -(Vector3 _A, Vector3 _B) => new Vector3(_A.x - _B.x, _A.y - _B.y, _A.z - _B.z);
        public static Vector3 operator -(Vector3 _A) => new Vector3(-_A.x, -_A.y, -_A.z);
        public static Vector3 operator *(Vector3 _A, float _D) => new Vector3(_A.x * _D, _A.y * _D, _A.z * _D);
        public static Vector3 operator *(float _D, Vector3 _A) => new Vector3(_A.x * _D, _A.y * _D, _A.z * _D);
        public static Vector3 operator /(Vector3 _A, float _D) => new Vector3(_A.x / _D, _A.y / _D, _A.z / _D);
        public static bool operator ==(Vector3 _A, Vector3 _B) => (_A - _B).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector3 _A, Vector3 _B) => !(_A == _B);
        public override bool Equals(object _Other) => _Other is Vector3 l_V && l_V == this;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float _X, float _Y, float _Z, float _W) { x = _X; y = _Y; z = _Z; w = _W; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float _Angle, Vector3 _Axis)
        {
            Vector3 l_Axis = _Axis.normalized;
            float l_Half = _Angle * Mathf.Deg2Rad * 0.5f;
            float l_Sin = (float)Math.Sin(l_Half);
            return new Quaternion(l_Axis.x * l_Sin, l_Axis.y * l_Sin, l_Axis.z * l_Sin, (float)Math.Cos(l_Half));
        }

        /// <summary> Unity's order: z first, then x, then y. </summary>
        public static Quaternion Euler(float _X, float _Y, float _Z) => AngleAxis(_Y, Vector3.up) * AngleAxis(_X, Vector3.right) * AngleAxis(_Z, Vector3.forward);
        public static Quaternion Euler(Vector3 _Euler) => Euler(_Euler.x, _Euler.y, _Euler.z);

        public static Quaternion LookRotation(Vector3 _Forward, Vector3 _Up)
        {
            Vector3 l_Z = _Forward.normalized;
            if (l_Z == Vector3.zero) return identity;
            Vector3 l_X = Vector3.Cross(_Up, l_Z).normalized;
            if (l_X == Vector3.zero) l_X = Vector3.Cross(Vector3.forward, l_Z).normalized;
            Vector3 l_Y = Vector3.Cross(l_Z, l_X);
            float l_Trace = l_X.x + l_Y.y + l_Z.z;
            Quaternion l_Q;
            if (l_Trace > 0f)
            {
                float l_S = (float)Math.Sqrt(l_Trace + 1f) * 2f;
                l_Q = new Quaternion((l_Y.z - l_Z.y) / l_S, (l_Z.x - l_X.z) / l_S, (l_X.y - l_Y.x) / l_S, 0.25f * l_S);
            }
            else if (l_X.x > l_Y.y && l_X.x > l_Z.z)
            {
                float l_S = (float)Math.Sqrt(1f + l_X.x - l_Y.y - l_Z.z) * 2f;
                l_Q = new Quaternion(0.25f * l_S, (l_Y.x + l_X.y) / l_S, (l_Z.x + l_X.z) / l_S, (l_Y.z - l_Z.y) / l_S);
            }
            else if (l_Y.y > l_Z.z)
            {
                float l_S = (float)Math.Sqrt(1f + l_Y.y - l_X.x - l_Z.z) * 2f;
                l_Q = new Quaternion((l_Y.x + l_X.y) / l_S, 0.25f * l_S, (l_Z.y + l_Y.z) / l_S, (l_Z.x - l_X.z) / l_S);
            }
            else
            {
                float l_S = (float)Math.Sqrt(1f + l_Z.z - l_X.x - l_Y.y) * 2f;
                l_Q = new Quaternion((l_Z.x + l_X.z) / l_S, (l_Z.y + l_Y.z) / l_S, 0.25f * l_S, (l_X.y - l_Y.x) / l_S);
            }
            return l_Q.Normalized();
        }
        public static Quaternion LookRotation(Vector3 _Forward) => LookRotation(_Forward, Vector3.up);

        public static Quaternion Inverse(Quaternion _Q) => new Quaternion(-_Q.x, -_Q.y, -_Q.z, _Q.w);

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 l_Forward = this * Vector3.forward;
                Vector3 l_Up = this * Vector3.up;
                float l_X = -(float)Math.Asin(Mathf.Clamp(l_Forward.y, -1f, 1f)) * Mathf.Rad2Deg;
                float l_Y = (float)Math.Atan2(l_Forward.x, l_Forward.z) * Mathf.Rad2Deg;
                Vector3 l_UpNoRoll = Euler(l_X, l_Y, 0) * Vector3.up;
                float l_Z = Vector3.Angle(l_UpNoRoll, l_Up) * Math.Sign(Vector3.Dot(Vector3.Cross(l_UpNoRoll, l_Up), l_Forward) + 1e-9f);
                return new Vector3((l_X + 360f) % 360f, (l_Y + 360f) % 360f, (l_Z + 360f) % 360f);
            }
        }

        Quaternion Normalized()
        {
            float l_Mag = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
            return new Quaternion(x / l_Mag, y / l_Mag, z / l_Mag, w / l_Mag);
        }

        public static Quaternion operator *(Quaternion _A, Quaternion _B) => new Quaternion(
            _A.w * _B.x + _A.x * _B.w + _A.y * _B.z - _A.z * _B.y,
            _A.w * _B.y + _A.y * _B.w + _A.z * _B.x - _A.x * _B.z,
            _A.w * _B.z + _A.z * _B.w + _A.x * _B.y - _A.y * _B.x,
            _A.w * _B.w - _A.x * _B.x - _A.y * _B.y - _A.z * _B.z);

        public static Vector3 operator *(Quaternion _Q, Vector3 _V)
        {
            Vector3 l_U = new Vector3(_Q.x, _Q.y, _Q.z);
            Vector3 l_T = 2f * Vector3.Cross(l_U, _V);
            return _V + _Q.w * l_T + Vector3.Cross(l_U, l_T);
        }

        /// <summary>
        /// The absolute value makes a quaternion equal to its negation, q == -q; Unity compares the
        /// plain dot product, so there those two are unequal.
        /// </summary>
        public static bool operator ==(Quaternion _A, Quaternion _B) => Math.Abs(_A.x * _B.x + _A.y * _B.y + _A.z * _B.z + _A.w * _B.w) > 0.999999f;
        public static bool operator !=(Quaternion _A, Quaternion _B) => !(_A == _B);
        public override bool Equals(object _Other) => _Other is Quaternion l_Q && l_Q == this;
        public override int GetHashCode() => HashCode.Combine(x, y, z, w);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float _R, float _G, float _B, float _A = 1f) { r = _R; g = _G; b = _B; a = _A; }

        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color cyan => new Color(0, 1, 1);

        /// <summary>
        /// Channels are compared exactly here, while Unity compares colours approximately, as
        /// four-component vectors.
        /// </summary>
        public static bool operator ==(Color _A, Color _B) => _A.r == _B.r && _A.g == _B.g && _A.b == _B.b && _A.a == _B.a;
        public static bool operator !=(Color _A, Color _B) => !(_A == _B);
        public override bool Equals(object _Other) => _Other is Color l_C && l_C == this;
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
        public override string ToString() => $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float _X, float _Y, float _Width, float _Height) { x = _X; y = _Y; width = _Width; height = _Height; }
    }

    public struct LayerMask
    {
        /// <summary>
        /// Only the raw value is kept here; Unity's LayerMask also converts implicitly to and from
        /// int.
        /// </summary>
        public int value;
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public static readonly float Epsilon = float.Epsilon;

        public static float Abs(float _F) => Math.Abs(_F);
        public static int Abs(int _I) => Math.Abs(_I);
        public static float Max(float _A, float _B) => Math.Max(_A, _B);
        public static int Max(int _A, int _B) => Math.Max(_A, _B);
        public static float Min(float _A, float _B) => Math.Min(_A, _B);
        public static int Min(int _A, int _B) => Math.Min(_A, _B);
        public static float Pow(float _F, float _P) => (float)Math.Pow(_F, _P);
        public static float Sqrt(float _F) => (float)Math.Sqrt(_F);
        public static float Tan(float _F) => (float)Math.Tan(_F);
        public static float Sin(float _F) => (float)Math.Sin(_F);
        public static float Floor(float _F) => (float)Math.Floor(_F);
        public static int FloorToInt(float _F) => (int)Math.Floor(_F);
        public static int RoundToInt(float _F) => (int)Math.Round(_F);
        public static float Clamp(float _V, float _Min, float _Max) => _V < _Min ? _Min : (_V > _Max ? _Max : _V);
        public static int Clamp(int _V, int _Min, int _Max) => _V < _Min ? _Min : (_V > _Max ? _Max : _V);
        public static float Clamp01(float _V) => Clamp(_V, 0f, 1f);
        public static float Lerp(float _A, float _B, float _T) => _A + (_B - _A) * Clamp01(_T);
        public static bool Approximately(float _A, float _B) => Math.Abs(_B - _A) < Math.Max(1e-6f * Math.Max(Math.Abs(_A), Math.Abs(_B)), 1e-44f);
    }

    public static class Random
    {
        /// <summary>
        /// The generator starts from the fixed seed 0, so every run draws the same sequence until
        /// InitState is called; Unity seeds its generator differently on each run.
        /// </summary>
        static System.Random s_Random = new System.Random(0);

        public static void InitState(int _Seed) { s_Random = new System.Random(_Seed); }
        /// <summary> Max is exclusive, and a max at or below min answers min. </summary>
        public static int Range(int min, int max) => max <= min ? min : s_Random.Next(min, max);
        /// <summary> Both ends are included. </summary>
        public static float Range(float min, float max) => min + (max - min) * value;
        public static float value => (float)s_Random.Next(0, 1 << 24) / ((1 << 24) - 1);
        public static Vector2 insideUnitCircle
        {
            get
            {
                double l_Angle = s_Random.NextDouble() * Math.PI * 2;
                double l_Radius = Math.Sqrt(s_Random.NextDouble());
                return new Vector2((float)(Math.Cos(l_Angle) * l_Radius), (float)(Math.Sin(l_Angle) * l_Radius));
            }
        }
    }
}
