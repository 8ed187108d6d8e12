/*
 * Applies random scale, rotation and position to each GameObject in targets, at Start when atStart
 * is set or when RandomizeAll is called. Each property is gated by its own flag in RandomizeAll,
 * and each value is drawn per axis between its min and max vectors. When a property's uniform flag
 * is set, the drawn vector is rewritten by UniformVector3 from its x component. Rotation and
 * position can be written in local or world space, while scale always goes to localScale.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RandomizeSuite {
    public partial class RandomizeTransform : MonoBehaviour {
        /// <summary>
        /// These switches are read only by RandomizeAll; calling a single randomizer directly
        /// ignores them.
        /// </summary>
        public bool scaleRandom;
        public bool rotationRandom;
        public bool rotationUniform;
        public bool positionRandom;
        public bool positionUniform;

        public List<GameObject> targets = new List<GameObject>();
        public bool atStart = true;

        public bool scaleUniform = true;
        public Vector3 scaleMin = Vector3.one;
        public Vector3 scaleMax = Vector3.one;

        public bool rotationLocal = true;
        /// <summary>
        /// Min and max defaults are equal, so without edits every axis draws exactly 1.
        /// </summary>
        public Vector3 rotationMin = Vector3.one;
        public Vector3 rotationMax = Vector3.one;

        public bool positionLocal = true;
        public Vector3 positionMin = Vector3.one;
        public Vector3 positionMax = Vector3.one;

        void Start() {
            if(!atStart)
                return;

            RandomizeAll();
        }

        #region Randomize Trasform functions
        public void RandomizeScale(GameObject _target) {           
            if(_target == null)
                return;

            Vector3 _scale = RandomVector3(scaleMin, scaleMax);

            if(scaleUniform) 
                UniformVector3(ref _scale, _scale.x);

            // Both branches write localScale, so scaleUniform only changes the value, not where it
            // is stored.
            if(scaleUniform) {
                _target.transform.localScale = _scale;
            }
            else {
                _target.transform.localScale = _scale;
            }  
        }

        public void RandomizeRotation(GameObject _target) {           
            if(_target == null)
                return;

            Vector3 _rotation = RandomVector3(rotationMin, rotationMax);

            if(rotationUniform) 
                UniformVector3(ref _rotation, _rotation.x);

            // rotationLocal chooses between Euler angles relative to the parent and world Euler
            // angles, both in degrees.
            if(rotationLocal) {
                _target.transform.localEulerAngles = _rotation;
            }else {
                _target.transform.eulerAngles = _rotation;
            }
        }

        public void RandomizePosition(GameObject _target) {            
            if(_target == null)
                return;

            Vector3 _position = RandomVector3(positionMin, positionMax);

            if(positionUniform) 
                UniformVector3(ref _position, _position.x);

            if(positionLocal) {
                _target.transform.localPosition = _position;
            } else {
                _target.transform.position = _position;
            }
        }

        //Randomize all transform properties
        public void RandomizeAll() {
            if(targets.Count == 0)
                return;

            // Properties apply in the order scale, rotation, position; null entries are skipped
            // inside each randomizer.
            for(int i = 0; i < targets.Count; i++) {
                if(scaleRandom)
                    RandomizeScale(targets[i]);

                if(rotationRandom)
                    RandomizeRotation(targets[i]);

                if(positionRandom)
                    RandomizePosition(targets[i]);
            }
        }

        private Vector3 RandomVector3(Vector3 _min, Vector3 _max) {
            Vector3 _result = new Vector3();
            // Float Random.Range includes both ends, so positionMin.x -2 and positionMax.x 2 give
            // an x anywhere in [-2, 2].
            _result = new Vector3(Random.Range(_min.x, _max.x), Random.Range(_min.y, _max.y), Random.Range(_min.z, _max.z));
            return _result;
        }
        #endregion

        #region List Management 
        public void AddNewElement() {
            // Adds an empty slot for the inspector to fill; RandomizeAll tolerates it because each
            // randomizer returns early on null.
            targets.Add(null);
        } 

        public void RemoveLastElement() {
            if(targets.Count > 0)
               targets.RemoveAt(targets.Count - 1);
        }
         
        /// <summary>
        /// No bounds check, so an out-of-range index throws ArgumentOutOfRangeException.
        /// </summary>
        public void RemoveSpecificElement(int _index) {
            targets.RemoveAt(_index);
        } 

        public void ClearList() {
            targets.Clear();
        }
        #endregion
    }
}
