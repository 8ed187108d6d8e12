// Stand-in for the Unity engine: objects, game objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        public string name { get; set; }

        public static implicit operator bool(Object _Object) => !IsNull(_Object);
        static bool IsNull(Object _Object) => _Object is null || _Object.m_Destroyed;
        public static bool operator ==(Object _A, Object _B)
        {
            bool l_ANull = IsNull(_A), l_BNull = IsNull(_B);
            if (l_ANull || l_BNull) return l_ANull && l_BNull;
            return ReferenceEquals(_A, _B);
        }
        public static bool operator !=(Object _A, Object _B) => !(_A == _B);
        public override bool Equals(object _Other) => _Other is Object l_O ? this == l_O : (_Other == null && IsNull(this));
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => this is Component l_Component ? l_Component.gameObject?.name : name;

        public static void Destroy(Object _Object, float _Delay = 0f) { Engine.Destroy(_Object); }
        public static void DontDestroyOnLoad(Object _Object)
        {
            GameObject l_GameObject = _Object as GameObject ?? (_Object as Component)?.gameObject;
            if (l_GameObject != null) l_GameObject.transform.root.gameObject.m_DontDestroy = true;
        }

        public static T Instantiate<T>(T _Original, Transform _Parent) where T : Object => (T)Engine.Clone(_Original, _Parent);
        public static T Instantiate<T>(T _Original, Vector3 _Position, Quaternion _Rotation) where T : Object
        {
            T l_Clone = (T)Engine.Clone(_Original, null);
            Transform l_Transform = (l_Clone as GameObject)?.transform ?? (l_Clone as Component)?.transform;
            if (l_Transform != null) { l_Transform.position = _Position; l_Transform.rotation = _Rotation; }
            return l_Clone;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
        public static T[] FindObjectsOfType<T>(bool _IncludeInactive) where T : Object => Engine.SceneComponents(_IncludeInactive).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        internal bool m_DontDestroy;
        internal readonly List<Component> m_Components = new List<Component>();
        public Transform transform { get; internal set; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public GameObject gameObject => this;

        public GameObject(string _Name, params Type[] _Components)
        {
            name = _Name;
            bool l_Rect = _Components.Any(_Type => typeof(RectTransform).IsAssignableFrom(_Type));
            transform = l_Rect ? new RectTransform() : new Transform();
            transform.Attach(this);
            m_Components.Add(transform);
            m_IsAsset = Engine.s_BuildingAsset;
            Engine.Register(this);
            foreach (Type l_Type in _Components)
                if (!typeof(Transform).IsAssignableFrom(l_Type)) AddComponent(l_Type);
        }

        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && !m_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool _Active)
        {
            if (m_ActiveSelf == _Active) return;
            bool l_Was = activeInHierarchy;
            m_ActiveSelf = _Active;
            Engine.ActiveChanged(this, l_Was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type _Type)
        {
            if (typeof(Transform).IsAssignableFrom(_Type))
            {
                if (_Type == typeof(RectTransform) && !(transform is RectTransform)) transform.ReplaceWith(new RectTransform());
                return transform;
            }
            foreach (RequireComponent l_Require in _Type.GetCustomAttributes<RequireComponent>(true))
                foreach (Type l_Needed in new[] { l_Require.m_Type0, l_Require.m_Type1 })
                    if (l_Needed != null && GetComponent(l_Needed) == null) AddComponent(l_Needed);
            Component l_Component = (Component)Activator.CreateInstance(_Type, true);
            l_Component.Attach(this);
            m_Components.Add(l_Component);
            Engine.ComponentAdded(l_Component);
            return l_Component;
        }

        public T GetComponent<T>() => transform.GetComponent<T>();
        public Component GetComponent(Type _Type) => transform.GetComponent(_Type);
        public T[] GetComponentsInChildren<T>(bool _IncludeInactive = false) => transform.GetComponentsInChildren<T>(_IncludeInactive);
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken, m_Started;
        internal long m_Order;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        public new string name { get => m_GameObject.name; set => m_GameObject.name = value; }

        internal void Attach(GameObject _GameObject) { m_GameObject = _GameObject; m_Order = Engine.s_NextOrder++; }

        public T GetComponent<T>() => m_GameObject.m_Components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type _Type) => m_GameObject.m_Components.FirstOrDefault(_C => _Type.IsInstanceOfType(_C));
        public T[] GetComponents<T>() => m_GameObject.m_Components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool _IncludeInactive = false) => GetComponentsInChildren<T>(_IncludeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool _IncludeInactive = false)
        {
            List<T> l_Found = new List<T>();
            l_Found.AddRange(m_GameObject.m_Components.OfType<T>());
            foreach (Transform l_Child in transform.m_Children) Collect(l_Child, _IncludeInactive, l_Found);
            return l_Found.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (Transform l_T = transform; l_T != null; l_T = l_T.parent)
            {
                T l_Found = l_T.GetComponent<T>();
                if (l_Found != null) return l_Found;
            }
            return default;
        }
        static void Collect<T>(Transform _Transform, bool _IncludeInactive, List<T> _Into)
        {
            if (!_IncludeInactive && !_Transform.gameObject.activeSelf) return;
            _Into.AddRange(_Transform.gameObject.m_Components.OfType<T>());
            foreach (Transform l_Child in _Transform.m_Children) Collect(l_Child, _IncludeInactive, _Into);
        }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public Transform root => m_Parent == null ? this : m_Parent.root;
        public int childCount => m_Children.Count;
        public IEnumerator GetEnumerator() => m_Children.ToList().GetEnumerator();

        public void SetParent(Transform _Parent, bool _WorldPositionStays = true)
        {
            Vector3 l_Position = position;
            Quaternion l_Rotation = rotation;
            m_Parent?.m_Children.Remove(this);
            m_Parent = _Parent;
            _Parent?.m_Children.Add(this);
            if (_WorldPositionStays) { position = l_Position; rotation = l_Rotation; }
        }

        internal void ReplaceWith(Transform _New)
        {
            _New.m_LocalPosition = m_LocalPosition; _New.m_LocalRotation = m_LocalRotation; _New.m_LocalScale = m_LocalScale;
            _New.Attach(gameObject);
            _New.m_Parent = m_Parent;
            if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = _New;
            foreach (Transform l_Child in m_Children) { l_Child.m_Parent = _New; _New.m_Children.Add(l_Child); }
            gameObject.m_Components[gameObject.m_Components.IndexOf(this)] = _New;
            gameObject.transform = _New;
        }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.rotation * Vector3.Scale(m_Parent.lossyScale, m_LocalPosition) + m_Parent.position;
            set
            {
                if (m_Parent == null) { m_LocalPosition = value; return; }
                Vector3 l_Local = Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
                Vector3 l_Scale = m_Parent.lossyScale;
                m_LocalPosition = new Vector3(Div(l_Local.x, l_Scale.x), Div(l_Local.y, l_Scale.y), Div(l_Local.z, l_Scale.z));
            }
        }
        static float Div(float _A, float _B) => _B == 0f ? 0f : _A / _B;

        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

        public void Translate(Vector3 _Translation, Space _Space = Space.Self)
        {
            position += _Space == Space.World ? _Translation : rotation * _Translation;
        }
        public void Rotate(Vector3 _Axis, float _Angle, Space _Space = Space.Self)
        {
            if (_Space == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(_Angle, _Axis);
            else rotation = Quaternion.AngleAxis(_Angle, _Axis) * rotation;
        }
        public void RotateAround(Vector3 _Point, Vector3 _Axis, float _Angle)
        {
            Quaternion l_Q = Quaternion.AngleAxis(_Angle, _Axis);
            position = _Point + l_Q * (position - _Point);
            rotation = l_Q * rotation;
        }
        public void LookAt(Transform _Target) { if (_Target != null) LookAt(_Target.position); }
        public void LookAt(Vector3 _Target) { if (_Target != position) rotation = Quaternion.LookRotation(_Target - position, Vector3.up); }
        public Transform Find(string _Name) => m_Children.FirstOrDefault(_C => _C.gameObject.name == _Name);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Rect rect => new Rect(0, 0, sizeDelta.x * 1f, sizeDelta.y * 1f);
    }

    public class Behaviour : Component
    {
        public bool isActiveAndEnabled => gameObject.activeInHierarchy;
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Waiting;
        internal MonoBehaviour m_Owner;
        internal bool m_Done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal readonly List<Engine.Invocation> m_Invokes = new List<Engine.Invocation>();

        public Coroutine StartCoroutine(IEnumerator _Routine)
        {
            Coroutine l_Coroutine = new Coroutine { m_Owner = this };
            l_Coroutine.m_Stack.Push(_Routine);
            m_Coroutines.Add(l_Coroutine);
            Engine.Advance(l_Coroutine);
            return l_Coroutine;
        }
        public void StopCoroutine(Coroutine _Coroutine) { if (_Coroutine != null) { _Coroutine.m_Done = true; m_Coroutines.Remove(_Coroutine); } }
        public void StopAllCoroutines() { foreach (Coroutine l_C in m_Coroutines) l_C.m_Done = true; m_Coroutines.Clear(); }

        public void InvokeRepeating(string _Method, float _Time, float _Repeat) { m_Invokes.Add(new Engine.Invocation { m_Method = _Method, m_Next = Time.time + _Time, m_Repeat = _Repeat }); }
        public void CancelInvoke(string _Method) { m_Invokes.RemoveAll(_I => _I.m_Method == _Method); }
    }

    public class ScriptableObject : Object { }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }
}
