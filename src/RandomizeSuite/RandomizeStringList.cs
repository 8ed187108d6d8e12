/*
 * Picks random strings from StringPool assets, from one pool or from a list of pools, singly or as
 * a batch. Batch requests without duplicates copy the available strings into a working list and
 * remove each pick from it. When too few strings exist for that, a message is logged and picking
 * falls back to allowing repeats. The component keeps the first awakened copy as a static instance
 * that survives scene loads and destroys the GameObject of later copies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RandomizeSuite {
    public class RandomizeStringList : MonoBehaviour {
        #region Singleton Settings
        /// <summary>
        /// Assigned in Awake by the first copy to wake; later copies leave it unchanged.
        /// </summary>
        public static RandomizeStringList instance;
        #endregion

        #region Randomize From List of Strings
        public string GetRandomString(StringPool _list) {
            if(_list == null || _list._Strings.Count == 0)
                return string.Empty;

            return _list.GetRandomString();
        }

        public string GetRandomString(List<StringPool> _lists) {
            if(_lists == null || _lists.Count == 0)
                return string.Empty;

            // A pool is chosen uniformly before a string inside it, so with one pool of 1 string
            // and another of 9, the lone string comes up half the time and each of the 9 only
            // 1/18.
            return _lists[UnityEngine.Random.Range(0, _lists.Count)].GetRandomString(); 
        }

        public List<String> GetRandomStrings(StringPool _list, int _numberRequired, bool duplicateAllowed = false) {
            List<String> _texts = new List<String>();
            List<String> _localTextBackup = new List<String>();

            if(_list == null || _list._Strings.Count == 0 || _numberRequired <= 0)
                return _texts;

            // Example: asking a 3-string pool for 5 unique strings logs this and returns 5 picks
            // with repeats.
            if(_list._Strings.Count < _numberRequired && !duplicateAllowed) {
                Debug.Log("Not enough element in " + _list.name + " to have no duplicate");
                duplicateAllowed = true;
            }

            if(!duplicateAllowed) 
                _localTextBackup = new List<String>(_list._Strings);

            for(int i = 0; i < _numberRequired; i++) {
                if(duplicateAllowed) {
                    _texts.Add(GetRandomString(_list));  
                }else {
                    // Removing each pick from the copy means no slot is drawn twice, though the
                    // same text stored twice in the pool can still appear twice.
                    int _index = UnityEngine.Random.Range(0, _localTextBackup.Count);
                    _texts.Add(_localTextBackup[_index]);
                    _localTextBackup.RemoveAt(_index);
                }
            }

            return _texts; 
        }

        public List<String> GetRandomStrings(List<StringPool> _lists, int _numberRequired, bool duplicateAllowed = false) {
            List<String> _texts = new List<String>();
            List<String> _localTextBackup = new List<String>();

            if(_lists == null || _lists.Count == 0 || _numberRequired <= 0)
                return _texts;

            // Uniqueness is counted over the concatenation of all pools, so text present in two
            // pools can be returned twice.
            if(!duplicateAllowed) {
                int _combinedCount = 0;
                foreach (StringPool _combineList in _lists) {
                    _combinedCount += _combineList._Strings.Count;
                }

                if(_combinedCount < _numberRequired) {
                    Debug.Log ("Not enough element in _lists to have no duplicate");
                    duplicateAllowed = true;
                } else {
                    foreach (StringPool _combineList in _lists) {
                        _localTextBackup = _localTextBackup.Concat(_combineList._Strings).ToList();
                    }
                }
            }

            for(int i = 0; i < _numberRequired; i++) {
                if(duplicateAllowed) {
                    // With repeats allowed, each pick chooses a pool first, weighting strings as
                    // in the single-list GetRandomString overload.
                    _texts.Add(_lists[UnityEngine.Random.Range(0, _lists.Count)].GetRandomString());  
                }else {
                    int _index = UnityEngine.Random.Range(0, _localTextBackup.Count);
                    _texts.Add(_localTextBackup[_index]);
                    _localTextBackup.RemoveAt(_index);
                }
            }

            return _texts; 
        }
        #endregion

        /// <summary>
        /// Destroy is deferred to the end of the frame, so a duplicate still reaches
        /// DontDestroyOnLoad below before it is removed.
        /// </summary>
        private void Awake() {
            if(instance == null)
                instance = this;
            else if(instance != this)
                Destroy(gameObject);      

            DontDestroyOnLoad(gameObject);                           
        }
    }        
}
