/*
 * ScriptableObject asset holding a list of strings, with a method that returns one of them
 * uniformly at random.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace RandomizeSuite {
    [CreateAssetMenu(fileName = "StringPool", menuName = "Randomize Suite/String Pool", order = 1)]
    public class StringPool : ScriptableObject {
        [FormerlySerializedAs("_Strings")]
        public List<string> _Strings;

        public string GetRandomString() {
            // Callers must supply a non-empty list; integer Range excludes Count, so indices run 0
            // to Count-1.
            return _Strings[Random.Range(0, _Strings.Count)];
        }
    }
}
