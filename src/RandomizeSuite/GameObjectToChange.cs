using System.Collections.Generic;
using UnityEngine;

namespace RandomizeSuite {
    /// <summary>
    /// A dummy transform and the pool of prefabs one of which is spawned under it.
    /// </summary>
    [System.Serializable]
    public class GameObjectToChange {
        public GameObject gameobjectDummy;
        public GameObjectPool gameobjectPool = new GameObjectPool();
    }

    [System.Serializable]
    public class GameObjectPool {
        public List<GameObject> gameobjects = new List<GameObject>();
    }
}
