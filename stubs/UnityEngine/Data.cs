// Stand-in for the Unity engine's data: Resources read from JSON files, JsonUtility through
// Newtonsoft.Json with Unity's field rules, and PlayerPrefs kept in a file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        /// <summary> The folder of the JSON files: src/Resources, copied beside the program. </summary>
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string _Path) where T : Object => (T)Load(_Path, typeof(T));
        public static Object Load(string _Path, Type _Type)
        {
            if (s_Cache.TryGetValue(_Path, out Object l_Cached)) return l_Cached;
            string l_File = Path.Combine(Root, _Path + ".json");
            if (!File.Exists(l_File)) return null;
            Object l_Asset = (Object)Activator.CreateInstance(_Type, true);
            l_Asset.name = Path.GetFileName(_Path);
            s_Cache[_Path] = l_Asset;
            JsonSerializer.Create(JsonUtility.s_Settings).Populate(new JTokenReader(JObject.Parse(File.ReadAllText(l_File))), l_Asset);
            (l_Asset as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            return l_Asset;
        }

        public static T[] LoadAll<T>(string _Folder) where T : Object => LoadAll(_Folder, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string _Folder, Type _Type)
        {
            string l_Folder = Path.Combine(Root, _Folder);
            if (!Directory.Exists(l_Folder)) return new Object[0];
            return Directory.GetFiles(l_Folder, "*.json").OrderBy(_F => _F, StringComparer.Ordinal)
                            .Select(_F => Load(_Folder + "/" + Path.GetFileNameWithoutExtension(_F), _Type)).ToArray();
        }

        internal static void Reset() { s_Cache.Clear(); }
    }

    public static class JsonUtility
    {
        internal static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            Converters = { new UnityObjectConverter() },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        internal static bool IsSerialized(FieldInfo _Field) => UnityContractResolver.IsSerialized(_Field);

        public static string ToJson(object _Object) => JsonConvert.SerializeObject(_Object, s_Settings);
        public static T FromJson<T>(string _Json) => JsonConvert.DeserializeObject<T>(_Json, s_Settings);

        /// <summary> Unity's rules: public or [SerializeField] fields of serializable types, never properties. </summary>
        class UnityContractResolver : DefaultContractResolver
        {
            protected override JsonContract CreateContract(Type _Type)
            {
                if (IsOwn(_Type) && !_Type.IsArray && !_Type.IsEnum && !_Type.IsPrimitive)
                {
                    JsonObjectContract l_Contract = CreateObjectContract(_Type);
                    if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(_Type))
                    {
                        l_Contract.OnSerializingCallbacks.Add((_O, _C) => ((ISerializationCallbackReceiver)_O).OnBeforeSerialize());
                        l_Contract.OnDeserializedCallbacks.Add((_O, _C) => ((ISerializationCallbackReceiver)_O).OnAfterDeserialize());
                    }
                    return l_Contract;
                }
                return base.CreateContract(_Type);
            }

            protected override IList<JsonProperty> CreateProperties(Type _Type, MemberSerialization _Serialization)
            {
                List<JsonProperty> l_Properties = new List<JsonProperty>();
                for (Type l_Type = _Type; l_Type != null && !(l_Type.Namespace ?? "").StartsWith("System"); l_Type = l_Type.BaseType)
                    foreach (FieldInfo l_Field in l_Type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!IsSerialized(l_Field)) continue;
                        JsonProperty l_Property = CreateProperty(l_Field, _Serialization);
                        l_Property.Readable = l_Property.Writable = true;
                        if (l_Properties.All(_P => _P.PropertyName != l_Property.PropertyName)) l_Properties.Add(l_Property);
                    }
                return l_Properties;
            }

            static bool IsOwn(Type _Type) => _Type.Assembly == typeof(Object).Assembly;

            internal static bool IsSerialized(FieldInfo _Field) => (_Field.IsPublic || _Field.IsDefined(typeof(SerializeField))) && !_Field.IsNotSerialized && !_Field.IsInitOnly && IsSerializable(_Field.FieldType);

            static bool IsSerializable(Type _Type)
            {
                if (_Type.IsArray) return IsSerializable(_Type.GetElementType());
                if (_Type.IsGenericType && _Type.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(_Type.GetGenericArguments()[0]);
                if (_Type.IsPrimitive || _Type.IsEnum || _Type == typeof(string) || typeof(Object).IsAssignableFrom(_Type)) return true;
                if (typeof(Delegate).IsAssignableFrom(_Type) || _Type.IsAbstract) return false;
                if ((_Type.Namespace ?? "").StartsWith("System")) return false;
                return _Type.IsSerializable || (IsOwn(_Type) && _Type.IsValueType);
            }
        }

        /// <summary> A reference to another asset is written as its Resources path; missing art becomes a blank placeholder. </summary>
        class UnityObjectConverter : JsonConverter
        {
            public override bool CanConvert(Type _Type) => typeof(Object).IsAssignableFrom(_Type) && !typeof(Component).IsAssignableFrom(_Type) && _Type != typeof(GameObject);

            public override object ReadJson(JsonReader _Reader, Type _Type, object _Existing, JsonSerializer _Serializer)
            {
                JToken l_Token = JToken.Load(_Reader);
                if (l_Token.Type == JTokenType.Null) return null;
                if (l_Token.Type == JTokenType.String)
                {
                    string l_Path = (string)l_Token;
                    Object l_Asset = Resources.Load(l_Path, _Type);
                    if (l_Asset == null && !_Type.IsAbstract)
                    {
                        l_Asset = (Object)Activator.CreateInstance(_Type, true);
                        l_Asset.name = l_Path;
                    }
                    return l_Asset;
                }
                Object l_Inline = (Object)Activator.CreateInstance(_Type, true);
                _Serializer.Populate(l_Token.CreateReader(), l_Inline);
                return l_Inline;
            }

            public override void WriteJson(JsonWriter _Writer, object _Value, JsonSerializer _Serializer)
            {
                // Unity's JsonUtility writes a reference to another object as its instance ID;
                // this stub writes the object's name, which Load reads back as a Resources path.
                _Writer.WriteValue(((Object)_Value)?.name);
            }
        }
    }

    /// <summary> Kept in PlayerPrefs.json under Application.persistentDataPath, written on every change. </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JToken> s_Values;
        static string s_LoadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, JToken> Values
        {
            get
            {
                if (s_Values == null || s_LoadedFrom != FilePath)
                {
                    s_LoadedFrom = FilePath;
                    s_Values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(FilePath)) : new Dictionary<string, JToken>();
                }
                return s_Values;
            }
        }

        /// <summary>
        /// Unity keeps changes in memory until Save or quit; this stub rewrites the file on every
        /// set.
        /// </summary>
        static void Set(string _Key, JToken _Value) { Values[_Key] = _Value; Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
        }

        public static void SetInt(string _Key, int _Value) { Set(_Key, _Value); }
        public static void SetString(string _Key, string _Value) { Set(_Key, _Value); }
        public static int GetInt(string _Key, int _Default = 0) => Values.TryGetValue(_Key, out JToken l_V) ? (int)l_V : _Default;
        public static string GetString(string _Key, string _Default = "") => Values.TryGetValue(_Key, out JToken l_V) ? (string)l_V : _Default;
        public static bool HasKey(string _Key) => Values.ContainsKey(_Key);
        public static void DeleteAll() { Values.Clear(); Save(); }

        internal static void Reset() { s_Values = null; s_LoadedFrom = null; }
    }
}
