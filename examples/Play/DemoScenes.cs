using UnityEngine;
using static Play.SceneKit;

namespace Play
{
    /// <summary>
    /// The demo scenes that CommonScripts loads, and the input demos.
    /// </summary>
    public static class DemoScenes
    {
        public const string c_InputDemo = "InputDemo";

        public static void BuildBallDemo()
        {
            Camera l_Camera = Child<Camera>("MainCamera", null, new Vector3(0, 5, -20));
            l_Camera.tag = "MainCamera";
            for (int i = 1; i <= 8; i++)
            {
                GameObject l_Platform = Go("Platform (" + i + ")", null, new Vector3((i - 4) * 4, i == 8 ? 0 : -2, 0));
                l_Platform.Add<BoxCollider2D>().size = new Vector2(3, 1);
            }
            Ball("Ball", new Vector3(16, 6, 0));
            Ball("Ball (2)", new Vector3(-8, 6, 0));
            Menu();
        }

        static void Ball(string _Name, Vector3 _Position)
        {
            GameObject l_Ball = Go(_Name, null, _Position);
            l_Ball.Add<Rigidbody2D>();
            l_Ball.Add<CircleCollider2D>().radius = 0.5f;
            l_Ball.Add<BallScript>();
        }

        public static void BuildHapticDemo()
        {
            Child<Camera>("MainCamera", null).tag = "MainCamera";
            Transform l_Canvas = Menu();
            Btn("Light", l_Canvas, null);
            Btn("Medium", l_Canvas, () => HapticFeedback.DoHaptic(HapticFeedback.HapticForce.Medium));
            Btn("Heavy", l_Canvas, () => HapticFeedback.DoHaptic(HapticFeedback.HapticForce.Heavy));
            Go("UIEvents").Add<UIEvents>();
        }

        /// <summary> One object for each input demo, all driven by the same hand. </summary>
        public static void BuildInputDemo()
        {
            Camera l_Camera = Child<Camera>("MainCamera", null, new Vector3(0, 30, -30));
            l_Camera.tag = "MainCamera";
            l_Camera.transform.LookAt(Vector3.zero);
            Child<Camera>("OrbitCamera", null, new Vector3(0, 10, -10)).gameObject.Add<CameraMovement>();

            GameObject l_Pinch = Go("Pinch", null, new Vector3(-10, 0, 0));
            l_Pinch.Add<Demo.Input.Player_Pinch>();
            l_Pinch.Add<PinchController>();
            GameObject l_Direction = Go("Direction", null, new Vector3(-5, 0, 0));
            l_Direction.Add<Player_Direction>();
            l_Direction.Add<TouchDirectionController>();
            GameObject l_Position = Go("Position");
            l_Position.Add<Player_Position>();
            l_Position.Add<PositionController>();
            GameObject l_Swipe = Go("Swipe", null, new Vector3(5, 0, 0));
            l_Swipe.Add<Player_Swipe>();
            l_Swipe.Add<SwipeController>();
            GameObject l_Tap = Go("Tap", null, new Vector3(10, 0, 0));
            l_Tap.Add<Player_Tap>();
            l_Tap.Add<TapController>();
        }

        static Transform Menu()
        {
            Transform l_Canvas = Panel("Canvas", null).transform;
            CommonScripts l_Common = Go("CommonScripts").Add<CommonScripts>();
            Btn("BallDemo", l_Canvas, l_Common.doLoadBallDemoScene);
            Btn("HapticDemo", l_Canvas, l_Common.doLoadHapticDemoScene);
            return l_Canvas;
        }
    }
}
