using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// The host: loads a scene, runs its frames, turns typed commands into a user's hand and prints
    /// what the screen shows.
    /// </summary>
    public static class Program
    {
        const string c_Help = "commands: press NAME | drag DX DY [SECONDS] | tap X Y | pinch DISTANCE [SECONDS] | key NAME | wait SECONDS | screen | quit";

        public static int Main(string[] _Args)
        {
            string l_Scene = GameScene.c_Name;
            Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "SaveData");
            for (int i = 0; i + 1 < _Args.Length; i += 2)
            {
                switch (_Args[i])
                {
                    case "--mode": GameScene.Mode = Enum.Parse<EGameMode>(_Args[i + 1], true); break;
                    case "--value": GameScene.ModeValue = int.Parse(_Args[i + 1]); break;
                    case "--scene": l_Scene = _Args[i + 1]; break;
                    case "--data": Application.persistentDataPath = _Args[i + 1]; break;
                    case "--seed": UnityEngine.Random.InitState(int.Parse(_Args[i + 1])); break;
                    default: Console.Error.WriteLine("unknown option " + _Args[i]); return 2;
                }
            }

            Engine.Log = _Line => Console.WriteLine($"[{Time.time,7:F2}] {_Line}");
            GameScene.Register();
            Engine.LoadScene(l_Scene);
            Engine.RunFrames(2);
            Console.WriteLine(c_Help);
            Console.Write(Hand.Screen());

            string l_Line;
            while ((l_Line = Console.ReadLine()) != null)
            {
                l_Line = l_Line.Trim();
                if (l_Line.Length == 0 || l_Line.StartsWith("#")) continue;
                Console.WriteLine("> " + l_Line);
                if (l_Line == "quit") break;
                try { Console.Write(Hand.Do(l_Line)); }
                catch (Exception l_Exception) when (l_Exception is FormatException || l_Exception is ArgumentException || l_Exception is IndexOutOfRangeException)
                {
                    Console.WriteLine(l_Exception.Message);
                    Console.WriteLine(c_Help);
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// A user's hand on the screen, and what the user sees. The tests use it as the program does.
    /// </summary>
    public static class Hand
    {
        /// <summary> Runs one typed command and answers what it printed. </summary>
        public static string Do(string _Command)
        {
            string[] l_Words = _Command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float Number(int _Index, float _Default) => l_Words.Length > _Index ? float.Parse(l_Words[_Index], System.Globalization.CultureInfo.InvariantCulture) : _Default;
            switch (l_Words[0])
            {
                case "press": return Press(string.Join(' ', l_Words.Skip(1))) ? "" : "no such button on screen: " + string.Join(' ', l_Words.Skip(1)) + "\n";
                case "drag": Drag(Number(1, 0), Number(2, 0), Number(3, 0.5f)); return "";
                case "tap": Tap(Number(1, 0), Number(2, 0)); return "";
                case "pinch": Pinch(Number(1, 0), Number(2, 0.5f)); return "";
                case "key": Input.PressKey(Enum.Parse<KeyCode>(l_Words[1], true)); Engine.Step(); return "";
                case "wait": Engine.RunSeconds(Number(1, 1)); return "";
                case "screen": return Screen();
                default: throw new ArgumentException("unknown command " + l_Words[0]);
            }
        }

        static Vector2 Center => new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);

        /// <summary> Taps the visible button whose name, or the end of whose path (View/Button), is given. </summary>
        public static bool Press(string _Name)
        {
            Button l_Button = UnityEngine.Object.FindObjectsOfType<Button>()
                .FirstOrDefault(_B => string.Equals(_B.name, _Name, StringComparison.OrdinalIgnoreCase) || Path(_B.transform).EndsWith("/" + _Name, StringComparison.OrdinalIgnoreCase));
            if (l_Button == null || !l_Button.Press()) return false;
            Engine.Step();
            // A button gone with its scene loaded another: its first frames run, as at the start.
            if (l_Button == null) Engine.RunFrames(2);
            return true;
        }

        /// <summary> A finger down at the centre, moved by (dx, dy) pixels and held, then lifted. </summary>
        public static void Drag(float _Dx, float _Dy, float _Seconds)
        {
            Input.SetMouse(Center, true);
            Engine.Step();
            Input.SetMouse(Center + new Vector2(_Dx, _Dy), true);
            Engine.RunSeconds(_Seconds);
            Input.SetMouse(Center + new Vector2(_Dx, _Dy), false);
            Engine.Step();
        }

        public static void Tap(float _X, float _Y)
        {
            Input.SetMouse(new Vector2(_X, _Y), true);
            Engine.Step();
            Input.SetMouse(new Vector2(_X, _Y), false);
            Engine.Step();
        }

        /// <summary> Two fingers moving apart by _Distance pixels in all (together when negative). </summary>
        public static void Pinch(float _Distance, float _Seconds)
        {
            int l_Frames = Mathf.Max(1, (int)(_Seconds / 0.02f));
            // The fingers start 80 px apart; brought together, they stop 2 px apart instead of crossing.
            float l_Step = Mathf.Max(_Distance, -78f) / 2f / l_Frames;
            for (int i = 1; i <= l_Frames; i++)
            {
                Vector2 l_Offset = new Vector2(40 + l_Step * i, 0);
                Input.SetTouches(new Touch { fingerId = 0, position = Center - l_Offset, deltaPosition = new Vector2(-l_Step, 0), phase = TouchPhase.Moved },
                                 new Touch { fingerId = 1, position = Center + l_Offset, deltaPosition = new Vector2(l_Step, 0), phase = TouchPhase.Moved });
                Engine.Step();
            }
            Input.SetTouches();
            Engine.Step();
        }

        static string Path(Transform _Transform) => _Transform.parent == null ? _Transform.name : Path(_Transform.parent) + "/" + _Transform.name;

        /// <summary> The visible views with their texts, images, bars and buttons, then the pitch. </summary>
        public static string Screen()
        {
            StringBuilder l_Out = new StringBuilder();
            foreach (Transform l_Canvas in UnityEngine.Object.FindObjectsOfType<Transform>().Where(_T => _T.parent == null && _T.name == "Canvas"))
                foreach (Transform l_View in l_Canvas)
                {
                    if (!l_View.gameObject.activeInHierarchy) continue;
                    List<string> l_Items = new List<string>();
                    Describe(l_View, l_Items);
                    if (l_Items.Count > 0) l_Out.AppendLine("[" + l_View.name + "] " + string.Join("  ", l_Items));
                }

            Ball l_Ball = UnityEngine.Object.FindObjectOfType<Ball>();
            PlayerManager l_Players = UnityEngine.Object.FindObjectOfType<PlayerManager>();
            FSMManager l_Fsm = UnityEngine.Object.FindObjectOfType<FSMManager>();
            if (l_Ball != null && l_Players != null && l_Fsm.currentPhase == GamePhase.KICKOFF)
            {
                Player l_You = l_Players.GetPlayers().First(_P => _P.PlayerType == PlayerType.Human);
                l_Out.AppendLine($"(pitch) you {Flat(l_You.transform.position)} {l_You.State} speed {l_You.m_MoveSystem.m_PhysicBody.Speed:F0}; ball {Flat(l_Ball.transform.position)} "
                    + (l_Ball.Holder == null ? "loose" : "held by " + l_Ball.Holder.name) + $"; yard {l_Ball.BallYardPosition:F0}");
            }
            foreach (MonoBehaviour l_Demo in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(_B => _B is IPinchController || _B is IDirectionController || _B is IPositionController || _B is ISwipeController || _B is ITapController || _B is CameraMovement))
                l_Out.AppendLine($"({l_Demo.name}) position {l_Demo.transform.position} scale {l_Demo.transform.localScale.x:F2}");
            return l_Out.ToString();
        }

        static string Flat(Vector3 _Position) => $"({_Position.x:F0}, {_Position.z:F0})";

        static void Describe(Transform _Transform, List<string> _Items)
        {
            if (!_Transform.gameObject.activeInHierarchy) return;
            GameObject l_Object = _Transform.gameObject;
            Button l_Button = l_Object.GetComponent<Button>();
            string l_Text = l_Object.GetComponent<Text>()?.text ?? l_Object.GetComponent<TMP_Text>()?.text;
            Image l_Image = l_Object.GetComponent<Image>();
            if (l_Button != null) _Items.Add("<" + l_Object.name + (l_Image?.sprite != null ? "=" + l_Image.sprite.name : "") + (l_Button.interactable ? "" : " (off)") + ">");
            else if (!string.IsNullOrEmpty(l_Text)) _Items.Add(l_Object.name + ": " + l_Text);
            else if (l_Image != null && l_Image.sprite != null) _Items.Add(l_Object.name + "=" + l_Image.sprite.name);
            Animator l_Animator = l_Object.GetComponent<Animator>();
            if (l_Animator != null && l_Animator.CurrentState != null && l_Button == null) _Items.Add(l_Object.name + "~" + l_Animator.CurrentState);
            Slider l_Slider = l_Object.GetComponent<Slider>();
            if (l_Slider != null) _Items.Add($"{l_Object.name}={l_Slider.value:F2}");
            foreach (Transform l_Child in _Transform) Describe(l_Child, _Items);
        }
    }
}
