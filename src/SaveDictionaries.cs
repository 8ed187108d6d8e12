/*
 * Dictionary that Unity can serialize: before serialization its pairs are copied into parallel key
 * and value lists, and afterwards the dictionary is rebuilt from them. SaveDictionnary fixes both
 * types to string.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


[Serializable]
public class SaveDictionnary : SerializableDictionary<string, string>
{ }


[Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
{
    [SerializeField]
    List<TKey> m_Keys = new List<TKey>();

    [SerializeField]
    List<TValue> m_Values = new List<TValue>();

    public void OnBeforeSerialize()
    {
        this.m_Keys.Clear();
        this.m_Values.Clear();
        foreach (var pair in this)
        {
            this.m_Keys.Add(pair.Key);
            this.m_Values.Add(pair.Value);
        }
    }

    public void OnAfterDeserialize()
    {
        this.Clear();

        // A length mismatch, such as from a type Unity cannot serialize, throws rather than
        // pairing keys with the wrong values.
        if (this.m_Keys.Count != this.m_Values.Count)
            throw new System.Exception(string.Format("there are {0} keys and {1} values after deserialization. Make sure that both key and value types are serializable.", m_Keys.Count, m_Values.Count));

        // Add throws on a duplicate key, so lists edited to repeat a key fail to load.
        for (int i = 0; i < this.m_Keys.Count; i++)
            this.Add(this.m_Keys[i], this.m_Values[i]);
    }
}
