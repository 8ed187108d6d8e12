// Stand-in for the Unity engine: time, input, screen, logging, attributes and yield instructions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static bool s_InFixed;
        static float s_DeltaTime, s_UnscaledDeltaTime;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float deltaTime => s_InFixed ? fixedDeltaTime : s_DeltaTime;
        public static float unscaledDeltaTime => s_UnscaledDeltaTime;

        internal static void BeginFrame(float _DeltaTime)
        {
            s_UnscaledDeltaTime = _DeltaTime;
            s_DeltaTime = _DeltaTime * timeScale;
            time += s_DeltaTime;
            unscaledTime += _DeltaTime;
            frameCount++;
        }
        internal static void Reset() { time = unscaledTime = s_DeltaTime = s_UnscaledDeltaTime = 0f; frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
    }

    public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary> Input for the coming frame, set by the host: the mouse (or one finger), touches and keys. </summary>
    public static class Input
    {
        static bool s_Held, s_WasHeld, s_Down, s_Up;
        static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_FrameKeys = new HashSet<KeyCode>();
        static Touch[] s_Touches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => s_Touches.Length;
        public static Touch GetTouch(int _Index) => s_Touches[_Index];
        public static bool GetMouseButton(int _Button) => _Button == 0 && s_Held;
        public static bool GetMouseButtonDown(int _Button) => _Button == 0 && s_Down;
        public static bool GetMouseButtonUp(int _Button) => _Button == 0 && s_Up;
        public static bool GetKeyDown(KeyCode _Key) => s_FrameKeys.Contains(_Key);

        public static void SetMouse(Vector2 _Position, bool _Held) { mousePosition = _Position; s_Held = _Held; }
        public static void PressKey(KeyCode _Key) { s_PendingKeys.Add(_Key); }
        public static void SetTouches(params Touch[] _Touches) { s_Touches = _Touches; }

        internal static void BeginFrame()
        {
            s_Down = s_Held && !s_WasHeld;
            s_Up = !s_Held && s_WasHeld;
            s_WasHeld = s_Held;
            s_FrameKeys.Clear();
            s_FrameKeys.UnionWith(s_PendingKeys);
            s_PendingKeys.Clear();
        }
        internal static void Reset() { s_Held = s_WasHeld = s_Down = s_Up = false; s_PendingKeys.Clear(); s_FrameKeys.Clear(); s_Touches = new Touch[0]; mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "GameData");
    }

    public static class Debug
    {
        public static void Log(object _Message) { Engine.Log(Convert.ToString(_Message)); }
        public static void LogWarning(object _Message) { Engine.Log("Warning: " + _Message); }
        public static void LogError(object _Message) { Engine.Log("Error: " + _Message); }
    }

    public static class Handheld
    {
        public static void Vibrate() { Engine.Log("[device] vibrate"); }
    }

    /// <summary> Remote settings have no server here: every key answers its default. </summary>
    public static class RemoteSettings
    {
        public static string GetString(string _Key, string _Default) => _Default;
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireCube(Vector3 _Center, Vector3 _Size) { }
    }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float m_WakeTime;
        public WaitForSecondsRealtime(float _Seconds) { m_WakeTime = Time.unscaledTime + _Seconds; }
        public override bool keepWaiting => Time.unscaledTime < m_WakeTime - 1e-5f;
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    public class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string _Header) { } }
    public class RangeAttribute : PropertyAttribute { public RangeAttribute(float _Min, float _Max) { } }
    public class CreateAssetMenuAttribute : Attribute { public string menuName { get; set; } public string fileName { get; set; } public int order { get; set; } }
    public class ContextMenu : Attribute { public ContextMenu(string _Name) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string _Name) { } }
    public class ExecuteInEditMode : Attribute { }
    public class DefaultExecutionOrder : Attribute
    {
        public int order { get; }
        public DefaultExecutionOrder(int _Order) { order = _Order; }
    }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type m_Type0, m_Type1;
        public RequireComponent(Type _Type) { m_Type0 = _Type; }
        public RequireComponent(Type _Type0, Type _Type1) { m_Type0 = _Type0; m_Type1 = _Type1; }
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAs : Attribute { public FormerlySerializedAs(string _OldName) { } }
}

namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 _Arg0);
    public delegate void UnityAction<T0, T1>(T0 _Arg0, T1 _Arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 _Arg0, T1 _Arg1, T2 _Arg2);

    public class UnityEvent
    {
        readonly List<UnityAction> m_Listeners = new List<UnityAction>();
        public void AddListener(UnityAction _Call) { m_Listeners.Add(_Call); }
        public void Invoke() { foreach (UnityAction l_Call in m_Listeners.ToList()) l_Call(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary> The scene is built at the end of the frame, as Unity does. </summary>
        public static void LoadScene(string _Name) { Engine.RequestScene(_Name); }
        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };
    }
}
