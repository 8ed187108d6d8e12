/*
 * Spawns one randomly chosen prefab under each configured dummy transform, at Start when atStart
 * is set or whenever RandomizeGameObjects is called, and offers helpers that edit the entry list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RandomizeSuite {
    public class RandomizeObject : MonoBehaviour {
        public bool atStart = true;
        public List<GameObjectToChange> gameobjectToRandomized = new List<GameObjectToChange>();


        private void Start() 
        {
            if(!atStart)
                return;

            RandomizeGameObjects();
        }

        public void RandomizeGameObjects() 
        {
            if(gameobjectToRandomized.Count == 0)
                return;

            foreach (GameObjectToChange go in gameobjectToRandomized) {
                // Entries with no dummy or an empty pool are skipped without spawning.
                if(go.gameobjectDummy != null && go.gameobjectPool.gameobjects.Count > 0) {
                    // Integer Random.Range excludes the max, so with 3 pooled objects the index is
                    // 0, 1 or 2.
                    int index = Random.Range(0,go.gameobjectPool.gameobjects.Count);
                    GameObject _desiredGameObject = go.gameobjectPool.gameobjects[index];             
                    if(_desiredGameObject != null) {
                        // The copy is parented to the dummy and zeroed locally so it sits at the
                        // dummy's origin; nothing is removed first, so repeated calls stack more
                        // children.
                        GameObject _newGO = Instantiate(_desiredGameObject.gameObject, go.gameobjectDummy.transform);
                        _newGO.transform.localPosition = Vector3.zero;
                    }
                }
            }   
        }

        #region List Management 
        public void AddNewElement() {
            gameobjectToRandomized.Add(new GameObjectToChange());
        } 

        public void RemoveLastElement() {
            if(gameobjectToRandomized.Count > 0)
               gameobjectToRandomized.RemoveAt(gameobjectToRandomized.Count - 1);
        }
         
        /// <summary>
        /// There is no bounds check here, unlike RemoveLastElement; an out-of-range index throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void RemoveSpecificElement(int _index) {
            gameobjectToRandomized.RemoveAt(_index);
        } 

        public void ClearList() {
            gameobjectToRandomized.Clear();
        }
        #endregion
    }
}
