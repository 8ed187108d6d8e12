// Stand-in for the Unity engine's built-in components. Nothing is drawn: renderers, animators and
// particle systems only hold their state. Physics moves bodies by velocity and reports new overlaps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// When no camera carries the MainCamera tag this stub falls back to any camera found,
        /// where Unity gives null.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(_C => _C.tag == "MainCamera") ?? Object.FindObjectOfType<Camera>();
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float aspect => (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 _ScreenPosition)
        {
            float l_HalfHeight = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 l_Local = new Vector3((_ScreenPosition.x / Screen.width * 2f - 1f) * l_HalfHeight * aspect, (_ScreenPosition.y / Screen.height * 2f - 1f) * l_HalfHeight, 1f);
            return new Ray(transform.position, transform.rotation * l_Local);
        }

        public Vector3 WorldToScreenPoint(Vector3 _Position)
        {
            Vector3 l_Local = Quaternion.Inverse(transform.rotation) * (_Position - transform.position);
            float l_Depth = Mathf.Abs(l_Local.z) < 1e-5f ? 1e-5f : l_Local.z;
            float l_HalfHeight = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * l_Depth;
            float l_HalfWidth = l_HalfHeight * aspect;
            return new Vector3((l_Local.x / l_HalfWidth + 1f) * 0.5f * Screen.width, (l_Local.y / l_HalfHeight + 1f) * 0.5f * Screen.height, l_Local.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        public Ray(Vector3 _Origin, Vector3 _Direction) { origin = _Origin; direction = _Direction.normalized; }
    }

    public class Renderer : Component
    {
        Material[] m_Materials = { new Material { name = "Default" } };
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Unity's Renderer.material hands back a copy made for this renderer, so a change does not
        /// reach other objects sharing the material; this stub returns the stored material itself.
        /// </summary>
        public Material material { get => m_Materials[0]; set => m_Materials[0] = value; }
        public Material[] materials { get => (Material[])m_Materials.Clone(); set => m_Materials = (Material[])value.Clone(); }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer
    {
        public void Clear() { }
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        /// <summary> The state last played or the trigger last set. </summary>
        public string CurrentState { get; private set; }
        readonly Dictionary<string, string> m_Events = new Dictionary<string, string>();
        /// <summary> A clip's event: playing the state calls the method on this object's scripts. </summary>
        public void AddEvent(string _State, string _Method) { m_Events[_State] = _Method; }
        public void Play(string stateName)
        {
            CurrentState = stateName;
            // Unity fires a clip's events as playback passes their time; this stub sends the
            // method at once when the state is played.
            if (m_Events.TryGetValue(stateName, out string l_Method)) Engine.SendMessage(gameObject, l_Method, null);
        }
        public void SetTrigger(string _Trigger) { CurrentState = _Trigger; }
    }

    public enum ParticleSystemGradientMode { Color, Gradient, TwoColors, TwoGradients, RandomColor }

    public class ParticleSystem : Component
    {
        internal bool m_Emitting = true;
        internal float m_Rate = 10f;
        internal Color m_StartColor = Color.white;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }

        public EmissionModule emission => new EmissionModule(this);
        public MainModule main => new MainModule(this);

        public struct MinMaxCurve { public float constantMax; }
        public struct MinMaxGradient { public ParticleSystemGradientMode mode; public Color color; }

        public struct EmissionModule
        {
            readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem _System) { m_System = _System; }
            public bool enabled { get => m_System.m_Emitting; set => m_System.m_Emitting = value; }
            public MinMaxCurve rate { get => new MinMaxCurve { constantMax = m_System.m_Rate }; set => m_System.m_Rate = value.constantMax; }
        }

        public struct MainModule
        {
            readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem _System) { m_System = _System; }
            public MinMaxGradient startColor { get => new MinMaxGradient { color = m_System.m_StartColor }; set => m_System.m_StartColor = value.color; }
        }
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public void AddForce(Vector2 _Force, ForceMode2D _Mode = ForceMode2D.Force) { velocity += _Mode == ForceMode2D.Impulse ? _Force / mass : _Force * Time.fixedDeltaTime / mass; }
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
        public bool enabled { get; set; } = true;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal Vector3 WorldCenter(Vector3 _Center) => transform.position + transform.rotation * _Center;
    }
    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public Vector3 center { get; set; }
    }
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    public class Collider2D : Component
    {
        public bool isTrigger { get; set; }
        public bool enabled { get; set; } = true;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
    }
    public class CircleCollider2D : Collider2D { public float radius { get; set; } = 0.5f; }
    public class BoxCollider2D : Collider2D { public Vector2 size { get; set; } = Vector2.one; }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        const float c_Skin = 0.05f;
        static HashSet<(Component, Component)> s_Contacts = new HashSet<(Component, Component)>();

        internal static void Reset() { s_Contacts = new HashSet<(Component, Component)>(); }

        internal static void Step(float _DeltaTime, List<Component> _Components)
        {
            foreach (Rigidbody l_Body in _Components.OfType<Rigidbody>().Where(_B => !_B.isKinematic && !_B.m_Destroyed))
            {
                if (l_Body.useGravity) l_Body.velocity += gravity * _DeltaTime;
                l_Body.transform.position += l_Body.velocity * _DeltaTime;
            }
            foreach (Rigidbody2D l_Body in _Components.OfType<Rigidbody2D>().Where(_B => !_B.isKinematic && !_B.m_Destroyed))
            {
                // 2D bodies fall by Physics.gravity here, while Unity uses the separate
                // Physics2D.gravity.
                l_Body.velocity += (Vector2)gravity * l_Body.gravityScale * _DeltaTime;
                l_Body.transform.position += (Vector3)(l_Body.velocity * _DeltaTime);
            }

            List<Component> l_Colliders = _Components.Where(_C => !_C.m_Destroyed && _C.gameObject.activeInHierarchy).Where(_C => (_C as Collider)?.enabled ?? (_C as Collider2D)?.enabled ?? false).ToList();
            HashSet<(Component, Component)> l_Contacts = new HashSet<(Component, Component)>();
            List<(Component, Component)> l_New = new List<(Component, Component)>();
            for (int i = 0; i < l_Colliders.Count; i++)
                for (int j = i + 1; j < l_Colliders.Count; j++)
                {
                    Component l_A = l_Colliders[i], l_B = l_Colliders[j];
                    if (!Overlap(l_A, l_B)) continue;
                    (Component, Component) l_Pair = (l_A, l_B);
                    l_Contacts.Add(l_Pair);
                    if (!s_Contacts.Contains(l_Pair)) l_New.Add(l_Pair);
                }
            s_Contacts = l_Contacts;

            foreach ((Component l_A, Component l_B) in l_Contacts) { Land(l_A, l_B); Land(l_B, l_A); }
            foreach ((Component l_A, Component l_B) in l_New)
            {
                Report(l_A, l_B);
                Report(l_B, l_A);
            }
        }

        static Component Body(Component _Collider) => (Component)(_Collider as Collider)?.attachedRigidbody ?? (_Collider as Collider2D)?.attachedRigidbody;
        static bool Trigger(Component _Collider) => (_Collider as Collider)?.isTrigger ?? ((Collider2D)_Collider).isTrigger;

        static bool Overlap(Component _A, Component _B)
        {
            Component l_BodyA = Body(_A), l_BodyB = Body(_B);
            if ((l_BodyA == null && l_BodyB == null) || l_BodyA == l_BodyB) return false;
            if ((_A is Collider) != (_B is Collider)) return false;
            Bounds(_A, out Vector3 l_CenterA, out Vector3 l_HalfA, out float l_RadiusA);
            Bounds(_B, out Vector3 l_CenterB, out Vector3 l_HalfB, out float l_RadiusB);
            if (l_RadiusA > 0 && l_RadiusB > 0) return (l_CenterA - l_CenterB).magnitude <= l_RadiusA + l_RadiusB + c_Skin;
            if (l_RadiusA > 0 || l_RadiusB > 0)
            {
                Vector3 l_Sphere = l_RadiusA > 0 ? l_CenterA : l_CenterB, l_Box = l_RadiusA > 0 ? l_CenterB : l_CenterA, l_Half = l_RadiusA > 0 ? l_HalfB : l_HalfA;
                Vector3 l_Closest = new Vector3(Mathf.Clamp(l_Sphere.x, l_Box.x - l_Half.x, l_Box.x + l_Half.x), Mathf.Clamp(l_Sphere.y, l_Box.y - l_Half.y, l_Box.y + l_Half.y), Mathf.Clamp(l_Sphere.z, l_Box.z - l_Half.z, l_Box.z + l_Half.z));
                return (l_Closest - l_Sphere).magnitude <= Mathf.Max(l_RadiusA, l_RadiusB) + c_Skin;
            }
            Vector3 l_Delta = l_CenterA - l_CenterB;
            // Boxes are compared as axis-aligned here, so a rotated box keeps its unrotated
            // extent, unlike Unity's oriented boxes.
            return Mathf.Abs(l_Delta.x) <= l_HalfA.x + l_HalfB.x + c_Skin && Mathf.Abs(l_Delta.y) <= l_HalfA.y + l_HalfB.y + c_Skin && Mathf.Abs(l_Delta.z) <= l_HalfA.z + l_HalfB.z + c_Skin;
        }

        static void Bounds(Component _Collider, out Vector3 _Center, out Vector3 _Half, out float _Radius)
        {
            _Center = _Collider.transform.position;
            _Half = Vector3.zero;
            _Radius = 0f;
            switch (_Collider)
            {
                // The sphere radius is not scaled by the transform here, unlike Unity, which
                // scales it by the largest axis of the object's scale.
                case SphereCollider l_Sphere: _Center = l_Sphere.WorldCenter(l_Sphere.center); _Radius = l_Sphere.radius; break;
                case BoxCollider l_Box: _Center = l_Box.WorldCenter(l_Box.center); _Half = Vector3.Scale(l_Box.size, l_Box.transform.lossyScale) * 0.5f; break;
                case CircleCollider2D l_Circle: _Radius = l_Circle.radius; break;
                case BoxCollider2D l_Box2D: _Half = new Vector3(l_Box2D.size.x * l_Box2D.transform.lossyScale.x, l_Box2D.size.y * l_Box2D.transform.lossyScale.y, 2f) * 0.5f; break;
            }
        }

        /// <summary> A falling body that meets a solid collider with no body of its own rests on top of it. </summary>
        static void Land(Component _Mover, Component _Ground)
        {
            if (Trigger(_Mover) || Trigger(_Ground) || Body(_Ground) != null) return;
            Bounds(_Ground, out Vector3 l_Center, out Vector3 l_Half, out float l_GroundRadius);
            Bounds(_Mover, out Vector3 l_MoverCenter, out Vector3 l_MoverHalf, out float l_Radius);
            // Unity solves contacts in every direction; this stub only lifts a falling body onto
            // the top of a non-spherical ground and otherwise leaves overlaps alone.
            if (l_GroundRadius > 0 || l_MoverCenter.y < l_Center.y) return;
            float l_Bottom = l_Radius > 0 ? l_Radius : l_MoverHalf.y;
            float l_Top = l_Center.y + l_Half.y;
            if (Body(_Mover) is Rigidbody l_Body && !l_Body.isKinematic && l_Body.velocity.y <= 0f)
            {
                l_Body.transform.position += Vector3.up * (l_Top + l_Bottom - l_MoverCenter.y);
                l_Body.velocity = new Vector3(l_Body.velocity.x, 0f, l_Body.velocity.z);
            }
            else if (Body(_Mover) is Rigidbody2D l_Body2D && !l_Body2D.isKinematic && l_Body2D.velocity.y <= 0f)
            {
                l_Body2D.transform.position += Vector3.up * (l_Top + l_Bottom - l_MoverCenter.y);
                l_Body2D.velocity = new Vector2(l_Body2D.velocity.x, 0f);
            }
        }

        static void Report(Component _Self, Component _Other)
        {
            bool l_Trigger = Trigger(_Self) || Trigger(_Other);
            // Only the Enter messages are sent for a newly begun overlap; unlike Unity, no Stay or
            // Exit messages follow.
            string l_Message = (_Self is Collider ? (l_Trigger ? "OnTriggerEnter" : "OnCollisionEnter") : (l_Trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D"));
            object l_Argument = l_Trigger ? (object)_Other : _Other is Collider l_Collider ? new Collision { collider = l_Collider } : (object)new Collision2D { collider = (Collider2D)_Other };
            Engine.SendMessage(_Self.gameObject, l_Message, l_Argument);
            Component l_Body = Body(_Self);
            if (l_Body != null && l_Body.gameObject != _Self.gameObject) Engine.SendMessage(l_Body.gameObject, l_Message, l_Argument);
        }
    }
}
