// Stand-in for the Unity engine's player loop. The host (examples/Play and the tests) registers scene
// builders, loads scenes, runs frames on a simulated clock and sets the input for the coming frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public string m_Method; public float m_Next; public float m_Repeat; }

        internal static long s_NextOrder;
        internal static bool s_BuildingAsset;
        static bool s_Loading;
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Action> s_FrameUpdaters = new List<Action>();
        static string s_PendingScene;
        static float s_FixedAccumulator;

        /// <summary> Where the game's and the stand-ins' log lines go; the host prints them. </summary>
        public static Action<string> Log = Console.WriteLine;
        public static string ActiveScene { get; private set; }

        public static void RegisterScene(string _Name, Action _Builder) { s_Scenes[_Name] = _Builder; }
        internal static void AddFrameUpdater(Action _Updater) { s_FrameUpdaters.Add(_Updater); }

        /// <summary> Builds a prefab: objects created inside never wake and are not part of the scene. </summary>
        public static GameObject Prefab(Func<GameObject> _Builder)
        {
            bool l_Was = s_BuildingAsset;
            s_BuildingAsset = true;
            try { return _Builder(); } finally { s_BuildingAsset = l_Was; }
        }

        public static void LoadScene(string _Name)
        {
            if (!s_Scenes.TryGetValue(_Name, out Action l_Builder)) throw new ArgumentException("No scene registered under " + _Name);
            foreach (GameObject l_Root in s_Objects.Where(_G => _G.transform.parent == null && !_G.m_DontDestroy).ToList())
                DestroyNow(l_Root);
            ActiveScene = _Name;
            s_Loading = true;
            try { l_Builder(); } finally { s_Loading = false; }
            foreach (MonoBehaviour l_Behaviour in Ordered(SceneComponents(false).OfType<MonoBehaviour>()))
                Wake(l_Behaviour);
        }

        internal static void RequestScene(string _Name) { s_PendingScene = _Name; }

        public static void Reset()
        {
            foreach (GameObject l_Object in s_Objects.ToList())
            {
                l_Object.m_Destroyed = true;
                foreach (Component l_Component in l_Object.m_Components) l_Component.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_PendingDestroy.Clear();
            s_PendingScene = null;
            s_FixedAccumulator = 0f;
            ActiveScene = null;
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            Physics.Reset();
            DG.Tweening.DOTween.KillAll();
        }

        public static void RunFrames(int _Count, float _DeltaTime = 0.02f) { for (int i = 0; i < _Count; i++) Step(_DeltaTime); }
        public static void RunSeconds(float _Seconds, float _DeltaTime = 0.02f) { RunFrames(Mathf.Max(1, (int)Math.Round(_Seconds / _DeltaTime)), _DeltaTime); }

        public static void Step(float _DeltaTime = 0.02f)
        {
            Time.BeginFrame(_DeltaTime);
            Input.BeginFrame();
            List<MonoBehaviour> l_Frame = (List<MonoBehaviour>)Ordered(Behaviours());

            foreach (MonoBehaviour l_Behaviour in l_Frame)
                if (!l_Behaviour.m_Started && l_Behaviour.m_Awoken && l_Behaviour.isActiveAndEnabled)
                {
                    l_Behaviour.m_Started = true;
                    Call(l_Behaviour, "Start");
                }

            s_FixedAccumulator += Time.deltaTime;
            if (s_FixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                List<Component> l_Components = SceneComponents(false).ToList();
                while (s_FixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
                {
                    s_FixedAccumulator -= Time.fixedDeltaTime;
                    Time.s_InFixed = true;
                    CallAll(l_Frame, "FixedUpdate");
                    Physics.Step(Time.fixedDeltaTime, l_Components);
                    Time.s_InFixed = false;
                }
            }

            CallAll(l_Frame, "Update");
            RunInvokes(l_Frame);
            RunCoroutines(l_Frame, false);
            foreach (Action l_Updater in s_FrameUpdaters.ToList()) l_Updater();
            CallAll(l_Frame, "LateUpdate");
            RunCoroutines(l_Frame, true);

            foreach (Object l_Object in s_PendingDestroy.ToList()) DestroyNow(l_Object);
            s_PendingDestroy.Clear();
            if (s_PendingScene != null)
            {
                string l_Scene = s_PendingScene;
                s_PendingScene = null;
                LoadScene(l_Scene);
            }
        }

        // ---------------- objects ----------------

        internal static void Register(GameObject _Object) { if (!_Object.m_IsAsset) s_Objects.Add(_Object); }

        internal static IEnumerable<Component> SceneComponents(bool _IncludeInactive) =>
            s_Objects.Where(_G => !_G.m_Destroyed && (_IncludeInactive || _G.activeInHierarchy)).SelectMany(_G => _G.m_Components.ToList()).Where(_C => !_C.m_Destroyed);

        static IEnumerable<MonoBehaviour> Behaviours() => SceneComponents(false).OfType<MonoBehaviour>();

        static readonly Dictionary<Type, int> s_ExecutionOrders = new Dictionary<Type, int>();
        static int ExecutionOrder(Type _Type)
        {
            if (!s_ExecutionOrders.TryGetValue(_Type, out int l_Order))
                s_ExecutionOrders[_Type] = l_Order = _Type.GetCustomAttribute<DefaultExecutionOrder>(false)?.order ?? 0;
            return l_Order;
        }

        static IEnumerable<MonoBehaviour> Ordered(IEnumerable<MonoBehaviour> _Behaviours) =>
            _Behaviours.OrderBy(_B => ExecutionOrder(_B.GetType())).ThenBy(_B => _B.m_Order).ToList();

        internal static void ComponentAdded(Component _Component)
        {
            if (_Component is MonoBehaviour l_Behaviour && !s_Loading && !_Component.gameObject.m_IsAsset && _Component.gameObject.activeInHierarchy)
                Wake(l_Behaviour);
        }

        internal static void ActiveChanged(GameObject _Object, bool _WasActive)
        {
            if (_Object.m_IsAsset || s_Loading) return;
            bool l_Now = _Object.activeInHierarchy;
            if (l_Now && !_WasActive)
                foreach (MonoBehaviour l_Behaviour in Ordered(_Object.GetComponentsInChildren<MonoBehaviour>()))
                    Wake(l_Behaviour);
            if (!l_Now && _WasActive)
                foreach (MonoBehaviour l_Behaviour in _Object.GetComponentsInChildren<MonoBehaviour>(true))
                    l_Behaviour.StopAllCoroutines();
        }

        /// <summary>
        /// Wake sends only Awake, and nothing in this file sends OnEnable; Unity follows Awake with
        /// OnEnable when the script is enabled.
        /// </summary>
        static void Wake(MonoBehaviour _Behaviour)
        {
            if (_Behaviour.m_Awoken || _Behaviour.m_Destroyed || !_Behaviour.gameObject.activeInHierarchy) return;
            _Behaviour.m_Awoken = true;
            Call(_Behaviour, "Awake");
        }

        internal static void Destroy(Object _Object)
        {
            if (_Object != null && !s_PendingDestroy.Contains(_Object)) s_PendingDestroy.Add(_Object);
        }

        static void DestroyNow(Object _Object)
        {
            if (_Object is GameObject l_GameObject)
            {
                if (l_GameObject.m_Destroyed) return;
                foreach (Transform l_Child in l_GameObject.transform.m_Children.ToList()) DestroyNow(l_Child.gameObject);
                foreach (Component l_Component in l_GameObject.m_Components.ToList()) DestroyNow(l_Component);
                l_GameObject.transform.m_Parent?.m_Children.Remove(l_GameObject.transform);
                l_GameObject.m_Destroyed = true;
                s_Objects.Remove(l_GameObject);
            }
            else if (_Object is Component l_Component && !l_Component.m_Destroyed)
            {
                if (l_Component is MonoBehaviour l_Behaviour)
                {
                    l_Behaviour.StopAllCoroutines();
                    if (l_Behaviour.m_Awoken) Call(l_Behaviour, "OnDestroy");
                }
                l_Component.m_Destroyed = true;
                if (!(l_Component is Transform)) l_Component.gameObject.m_Components.Remove(l_Component);
            }
            else if (_Object != null) _Object.m_Destroyed = true;
        }

        // ---------------- messages ----------------

        static MethodInfo Message(Type _Type, string _Name)
        {
            if (s_Messages.TryGetValue((_Type, _Name), out MethodInfo l_Method)) return l_Method;
            for (Type l_Type = _Type; l_Type != null && l_Type != typeof(MonoBehaviour) && l_Method == null; l_Type = l_Type.BaseType)
                l_Method = l_Type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                                 .FirstOrDefault(_M => _M.Name == _Name && _M.GetParameters().Length <= 1);
            return s_Messages[(_Type, _Name)] = l_Method;
        }

        /// <summary>
        /// An exception from a message is rethrown with its own stack trace and ends the whole
        /// Step, so later scripts miss that frame; Unity logs the exception and goes on with the
        /// next script.
        /// </summary>
        internal static bool Call(MonoBehaviour _Behaviour, string _Name, object _Argument = null)
        {
            MethodInfo l_Method = Message(_Behaviour.GetType(), _Name);
            if (l_Method == null) return false;
            try { l_Method.Invoke(_Behaviour, l_Method.GetParameters().Length == 0 ? null : new[] { _Argument }); }
            catch (TargetInvocationException l_Exception) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(l_Exception.InnerException).Throw(); }
            return true;
        }

        /// <summary>
        /// A message that no script on the object handles is dropped without a word; Unity's
        /// SendMessage by default requires a receiver and logs an error when there is none.
        /// </summary>
        internal static void SendMessage(GameObject _Object, string _Name, object _Argument)
        {
            foreach (MonoBehaviour l_Behaviour in _Object.m_Components.OfType<MonoBehaviour>().ToList())
                if (l_Behaviour.isActiveAndEnabled && l_Behaviour.m_Awoken) Call(l_Behaviour, _Name, _Argument);
        }

        static void CallAll(List<MonoBehaviour> _Frame, string _Name)
        {
            foreach (MonoBehaviour l_Behaviour in _Frame)
                if (l_Behaviour.m_Started && !l_Behaviour.m_Destroyed && Message(l_Behaviour.GetType(), _Name) != null && l_Behaviour.isActiveAndEnabled) Call(l_Behaviour, _Name);
        }

        static void RunInvokes(List<MonoBehaviour> _Frame)
        {
            foreach (MonoBehaviour l_Behaviour in _Frame.Where(_B => _B.m_Invokes.Count > 0))
                foreach (Invocation l_Invoke in l_Behaviour.m_Invokes.ToList())
                    while (l_Invoke.m_Next <= Time.time + 1e-5f && l_Behaviour.m_Invokes.Contains(l_Invoke) && !l_Behaviour.m_Destroyed)
                    {
                        if (l_Invoke.m_Repeat > 0) l_Invoke.m_Next += l_Invoke.m_Repeat;
                        else l_Behaviour.m_Invokes.Remove(l_Invoke);
                        Call(l_Behaviour, l_Invoke.m_Method);
                        if (l_Invoke.m_Repeat <= 0) break;
                    }
        }

        // ---------------- coroutines ----------------

        static void RunCoroutines(List<MonoBehaviour> _Frame, bool _EndOfFrame)
        {
            foreach (MonoBehaviour l_Behaviour in _Frame.Where(_B => _B.m_Coroutines.Count > 0 && !_B.m_Destroyed && _B.gameObject.activeInHierarchy))
                foreach (Coroutine l_Coroutine in l_Behaviour.m_Coroutines.ToList())
                {
                    if (l_Coroutine.m_Done) continue;
                    object l_Wait = l_Coroutine.m_Waiting;
                    bool l_Ready;
                    // Any yielded value other than WaitForEndOfFrame, a Coroutine or an
                    // IEnumerator resumes in the next frame's pass after Update, whatever its
                    // type; Unity resumes WaitForFixedUpdate after the physics step instead.
                    if (l_Wait is WaitForEndOfFrame) l_Ready = _EndOfFrame;
                    else if (_EndOfFrame) l_Ready = false;
                    else if (l_Wait is Coroutine l_Other) l_Ready = l_Other.m_Done;
                    else l_Ready = true;
                    if (l_Ready) Advance(l_Coroutine);
                }
        }

        internal static void Advance(Coroutine _Coroutine)
        {
            while (_Coroutine.m_Stack.Count > 0 && !_Coroutine.m_Done)
            {
                IEnumerator l_Top = _Coroutine.m_Stack.Peek();
                if (!l_Top.MoveNext())
                {
                    _Coroutine.m_Stack.Pop();
                    continue;
                }
                object l_Current = l_Top.Current;
                if (l_Current is IEnumerator l_Nested) { _Coroutine.m_Stack.Push(l_Nested); continue; }
                _Coroutine.m_Waiting = l_Current;
                return;
            }
            _Coroutine.m_Done = true;
            _Coroutine.m_Owner.m_Coroutines.Remove(_Coroutine);
        }

        // ---------------- instantiate ----------------

        internal static Object Clone(Object _Original, Transform _Parent)
        {
            GameObject l_Source = _Original as GameObject ?? ((Component)_Original).gameObject;
            Dictionary<Object, Object> l_Map = new Dictionary<Object, Object>();
            bool l_Was = s_BuildingAsset;
            s_BuildingAsset = false;
            GameObject l_Root;
            try { l_Root = CloneHierarchy(l_Source, _Parent, l_Map); } finally { s_BuildingAsset = l_Was; }
            l_Root.name = l_Source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> l_Pair in l_Map.Where(_P => _P.Key is Component && !(_P.Key is Transform)).ToList())
                Remap(l_Pair.Value, l_Map);
            if (!s_Loading)
                foreach (MonoBehaviour l_Behaviour in Ordered(l_Root.GetComponentsInChildren<MonoBehaviour>()))
                    Wake(l_Behaviour);
            return l_Map[_Original];
        }

        static GameObject CloneHierarchy(GameObject _Source, Transform _Parent, Dictionary<Object, Object> _Map)
        {
            GameObject l_Clone = new GameObject(_Source.name, _Source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            l_Clone.m_ActiveSelf = _Source.m_ActiveSelf;
            l_Clone.tag = _Source.tag;
            l_Clone.layer = _Source.layer;
            Transform l_Transform = l_Clone.transform;
            if (_Source.transform is RectTransform l_Rect) ((RectTransform)l_Transform).sizeDelta = l_Rect.sizeDelta;
            l_Transform.m_LocalPosition = _Source.transform.m_LocalPosition;
            l_Transform.m_LocalRotation = _Source.transform.m_LocalRotation;
            l_Transform.m_LocalScale = _Source.transform.m_LocalScale;
            if (_Parent != null) l_Transform.SetParent(_Parent, false);
            _Map[_Source] = l_Clone;
            _Map[_Source.transform] = l_Transform;
            foreach (Component l_Component in _Source.m_Components.Where(_C => !(_C is Transform)))
            {
                Component l_Copy = (Component)CloneObject(l_Component);
                l_Copy.Attach(l_Clone);
                l_Copy.m_Awoken = l_Copy.m_Started = false;
                l_Clone.m_Components.Add(l_Copy);
                _Map[l_Component] = l_Copy;
            }
            foreach (Transform l_Child in _Source.transform.m_Children)
                CloneHierarchy(l_Child.gameObject, l_Transform, _Map);
            return l_Clone;
        }

        static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// The engine's own components are copied whole; a script starts new, as Unity builds it,
        /// and takes only the serialized fields of its source.
        /// </summary>
        static object CloneObject(object _Source)
        {
            Type l_SourceType = _Source.GetType();
            if (_Source is MonoBehaviour)
            {
                object l_New = Activator.CreateInstance(l_SourceType, true);
                for (Type l_Type = l_SourceType; l_Type != typeof(MonoBehaviour); l_Type = l_Type.BaseType)
                    foreach (FieldInfo l_Field in l_Type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (JsonUtility.IsSerialized(l_Field)) l_Field.SetValue(l_New, l_Field.GetValue(_Source));
                return l_New;
            }
            return s_MemberwiseClone.Invoke(_Source, null);
        }

        /// <summary>
        /// Only fields declared on the cloned component itself, and the items of arrays and generic
        /// lists held in them, are pointed at the copies; references inside nested serializable
        /// objects still point into the source hierarchy, whereas Unity remaps those too.
        /// </summary>
        static void Remap(Object _Clone, Dictionary<Object, Object> _Map)
        {
            for (Type l_Type = _Clone.GetType(); l_Type != typeof(MonoBehaviour) && l_Type != typeof(Component) && l_Type != null; l_Type = l_Type.BaseType)
                foreach (FieldInfo l_Field in l_Type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object l_Value = l_Field.GetValue(_Clone);
                    if (l_Value is Object l_Object && _Map.TryGetValue(l_Object, out Object l_Mapped)) l_Field.SetValue(_Clone, l_Mapped);
                    else if (l_Value is Array l_Array && !l_Field.IsInitOnly)
                    {
                        Array l_New = (Array)l_Array.Clone();
                        for (int i = 0; i < l_New.Length; i++)
                            if (l_New.GetValue(i) is Object l_Item && _Map.TryGetValue(l_Item, out Object l_MappedItem)) l_New.SetValue(l_MappedItem, i);
                        l_Field.SetValue(_Clone, l_New);
                    }
                    else if (l_Value is IList l_List && l_Value.GetType().IsGenericType && !l_Field.IsInitOnly)
                    {
                        IList l_New = (IList)Activator.CreateInstance(l_Value.GetType());
                        foreach (object l_Item in l_List) l_New.Add(l_Item is Object l_O && _Map.TryGetValue(l_O, out Object l_M) ? l_M : l_Item);
                        l_Field.SetValue(_Clone, l_New);
                    }
                }
        }
    }
}
