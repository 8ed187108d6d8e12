using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary> The demo scenes that CommonScripts loads, and the input demos. </summary>
    public class DemoTests : GameTest
    {
        [Fact]
        public void TheBallDemoBouncesOffPlatformEightWithASuccessHapticAndLandsElsewhereWithAMediumOne()
        {
            Load();
            Press("BallDemo");
            Assert.Equal("BallDemo", Engine.ActiveScene);
            Do("wait 1.5");

            string l_Log = m_Log.ToString();
            Assert.Contains("Platform (8)\n[haptic] Success", l_Log);
            Assert.Contains("Platform (2)\n[haptic] Medium", l_Log);
            Assert.True(GameObject_("Ball").GetComponent<Rigidbody2D>().velocity.y > 0f);
        }

        [Fact]
        public void EachInputDemoObjectFollowsItsInput()
        {
            Load(Play.DemoScenes.c_InputDemo);
            Vector3 l_Orbit = GameObject_("OrbitCamera").transform.position;
            Do("drag 300 0 0.5");
            Assert.True(GameObject_("Direction").transform.position.x > -5f + 4f);
            Assert.True(GameObject_("Swipe").transform.position.x > 5f + 2f);
            Assert.True(GameObject_("Position").transform.position.x > 3f);

            Do("pinch 100 0.5");
            Assert.Equal(2f, GameObject_("Pinch").transform.localScale.x, 2);
            Do("pinch -50 0.02");
            Assert.Equal(1.5f, GameObject_("Pinch").transform.localScale.x, 2);
            Do("pinch -500 0.5");
            Assert.InRange(GameObject_("Pinch").transform.localScale.x, 0.7f, 0.8f);

            Do("tap 100 100");
            Assert.Equal(0f, GameObject_("Tap").transform.position.y, 3);
            Assert.True(GameObject_("Tap").transform.position.x < 0f);
            Assert.NotEqual(l_Orbit, GameObject_("OrbitCamera").transform.position);
        }

        static GameObject GameObject_(string _Name) => System.Linq.Enumerable.First(Object.FindObjectsOfType<Transform>(), _T => _T.name == _Name).gameObject;
    }
}
