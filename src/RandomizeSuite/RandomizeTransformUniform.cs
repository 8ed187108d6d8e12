using UnityEngine;

namespace RandomizeSuite {
    public partial class RandomizeTransform {
        /// <summary>
        /// Every axis takes the one value given.
        /// </summary>
        private void UniformVector3(ref Vector3 _vector, float _value) {
            _vector = new Vector3(_value, _value, _value);
        }
    }
}
