/*
 * Asset holding a list of A/B test names plus a cohort and index that RemoteManager reads, where
 * index 0 defers to the remote value.
 */
using System.Collections.Generic;
using UnityEngine.Serialization;
using UnityEngine;

namespace RemoteTool
{
    
    [System.Serializable]
    [CreateAssetMenu(fileName = "RemoteSettings", menuName = "Remote Settings/New Remote Settings", order = 1)]
    public class RemoteSettings : ScriptableObject
    {
        public List<string> ABTests;
        [FormerlySerializedAs("debugForcedCohort")]
        [HideInInspector]
        public string cohort;
        [HideInInspector]
        public int index; 
    }
}
