/*
 * Checks the shared helpers one by one: the JSON array and dictionary round trips, intercept
 * aiming, the vector and transform extensions, a DOTween wait inside a coroutine, and how a Carac
 * blends by difficulty. Each fact builds its own inputs. Only the tween fact loads a scene and
 * advances the engine, because a coroutine and a tween both need frames to run.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary> The helpers the game offers to its callers. </summary>
    public class LibraryTests : GameTest
    {
        [System.Serializable]
        public class Item
        {
            public string m_Name;
            public int m_Count;
        }

        [Fact]
        public void JsonHelperReadsAnArrayAndADictionarySurvivesJson()
        {
            Item[] l_Items = JsonHelper.getJsonArray<Item>("[{\"m_Name\":\"a\",\"m_Count\":2},{\"m_Name\":\"b\",\"m_Count\":3}]");
            Assert.Equal(new[] { "a", "b" }, System.Array.ConvertAll(l_Items, _I => _I.m_Name));
            // The array is written wrapped in an object under the key "array", so the output is an
            // object rather than a bare array.
            Assert.Equal("{\"array\":[{\"m_Name\":\"a\",\"m_Count\":2},{\"m_Name\":\"b\",\"m_Count\":3}]}", JsonHelper.arrayToJson(l_Items));

            SaveDictionnary l_Save = new SaveDictionnary { { "xp", "12" }, { "name", "Ann" } };
            SaveDictionnary l_Read = JsonUtility.FromJson<SaveDictionnary>(JsonUtility.ToJson(l_Save));
            Assert.Equal("12", l_Read["xp"]);
            Assert.Equal("Ann", l_Read["name"]);
            // Keys and values are stored as parallel lists, so one key with no value must throw;
            // Assert.Throws accepts only exactly System.Exception, not a subclass.
            Assert.Throws<System.Exception>(() => JsonUtility.FromJson<SaveDictionnary>("{\"m_Keys\":[\"a\"],\"m_Values\":[]}"));
        }

        [Fact]
        public void TrajectoryAimsWhereAMovingTargetWillBe()
        {
            Assert.Equal(new Vector3(10, 0, 0), Trajectory.FirstOrderIntercept(Vector3.zero, Vector3.zero, 5f, new Vector3(10, 0, 0), Vector3.zero));
            // Worked case: the target is at x 10 and moves 3 per second along z, and the shot
            // speed is 5. The shot meets it at time t where 10² + (3t)² = (5t)², so t = 2.5 and
            // the aim is (10, 0, 7.5), of length 12.5.
            Vector3 l_Aim = Trajectory.FirstOrderIntercept(Vector3.zero, Vector3.zero, 5f, new Vector3(10, 0, 0), new Vector3(0, 0, 3));
            // Both sides are the flight time, 12.5 / 5 and 7.5 / 3, each 2.5, compared to three
            // decimals.
            Assert.Equal(l_Aim.magnitude / 5f, (l_Aim.z) / 3f, 3);
            // A target moving away at 5 cannot be caught by a shot of speed 1, and the expected
            // time is then 0.
            Assert.Equal(0f, Trajectory.FirstOrderInterceptTime(1f, new Vector3(10, 0, 0), new Vector3(5, 0, 0)));
        }

        [Fact]
        public void VectorAndTransformExtensionsDoWhatTheySay()
        {
            // Flat keeps x and z and zeroes y; ToVector2 and FlatPosition map x and z to the two
            // components, so (1, 2, 3) gives (1, 3).
            Assert.Equal(new Vector3(1, 0, 3), new Vector3(1, 2, 3).Flat());
            Assert.Equal(Vector3.right, Vector3.zero.Direction(new Vector3(4, 0, 0)));
            Assert.Equal(new Vector2(1, 3), new Vector3(1, 2, 3).ToVector2());

            Transform l_Transform = new GameObject("T").transform;
            l_Transform.position = new Vector3(1, 2, 3);
            Assert.Equal(new Vector3(1, 9, 3), l_Transform.SetPosition(y: 9));
            Assert.Equal(new Vector2(1, 3), l_Transform.FlatPosition());
            l_Transform.localScale = Vector3.one * 2;
            l_Transform.ResetTransform();
            Assert.Equal(Vector3.zero, l_Transform.position);
            Assert.Equal(Vector3.one, l_Transform.localScale);
        }

        class Waiter : MonoBehaviour
        {
            public bool m_Done;
            /// <summary>
            /// m_Done turns true only once the yield on the tween's completion has returned.
            /// </summary>
            public IEnumerator Wait(Tween _Tween) { yield return new DOTweenCYInstruction.WaitForCompletion(_Tween); m_Done = true; }
        }

        [Fact]
        public void ACoroutineWaitsForATweenToComplete()
        {
            Load("HapticDemo");
            Waiter l_Waiter = new GameObject("Waiter").AddComponent<Waiter>();
            Tween l_Tween = l_Waiter.transform.DOLocalMove(new Vector3(0, 10, 0), 0.5f);
            l_Waiter.StartCoroutine(l_Waiter.Wait(l_Tween));
            // The tween lasts 0.5 s, so after 0.3 s the coroutine must still be waiting. After
            // another 0.3 s it must be done, with the object at its end position.
            Engine.RunSeconds(0.3f);
            Assert.False(l_Waiter.m_Done);
            Assert.True(new DOTweenCYInstruction.WaitForStart(l_Tween).keepWaiting == false);
            Engine.RunSeconds(0.3f);
            Assert.True(l_Waiter.m_Done);
            Assert.Equal(new Vector3(0, 10, 0), l_Waiter.transform.localPosition);
        }

        [Fact]
        public void CaracsBlendByDifficulty()
        {
            // At 0.25 the value is 4 with the flag true, a quarter of the way from 2 to 10. With
            // the flag false it is 8, a quarter of the way back from 10. With no argument the
            // third value, 6, comes back.
            Assert.Equal(4f, new Carac(2, 10, 6, 1, true).Value(0.25f));
            Assert.Equal(8f, new Carac(2, 10, 6, 1, false).Value(0.25f));
            Assert.Equal(6f, new Carac(2, 10, 6, 1, true).Value());
        }
    }
}
