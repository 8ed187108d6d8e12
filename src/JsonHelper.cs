using System;
using UnityEngine;

/*
 * This Json helper was created to overcome the fact that the Unity JsonUtility doesnt support serializing arrays.
 * */

public class JsonHelper
{
    public static T[] getJsonArray<T>(string json)
    {
        // Wraps a top-level JSON array in an object with an "array" field, because JsonUtility
        // only reads objects.
        string newJson = "{ \"array\": " + json + "}";
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(newJson);
        return wrapper.array;
    }

    public static string arrayToJson<T>(T[] array)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.array = array;
        // The output is the wrapped object, not a bare array, so getJsonArray cannot read it back
        // without stripping the wrapper first.
        return JsonUtility.ToJson(wrapper);
    }

    [Serializable]
    private class Wrapper<T>
    {
        public T[] array;
    }
}
