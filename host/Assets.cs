// Loads the game's config assets from Data/*.json and keeps the names the data refers to.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The assets the inspector would hold: each object of Data/*.json becomes an asset of its "$type",
/// named by "name", with its serialized fields filled by their names. A reference to another asset,
/// prefab or scene object is its name, looked up among the registered objects and loaded assets.
/// Data/Scene.json holds field values for scene components instead, applied with Apply.
/// </summary>
public static class Assets
{
    static Dictionary<string, List<Object>> registry = new Dictionary<string, List<Object>>();
    static Dictionary<string, JObject> sceneEntries = new Dictionary<string, JObject>();
    static Dictionary<string, Type> types = new Dictionary<string, Type>();
    static GameObject placeholders;

    public static string DataFolder
    {
        get { return Path.Combine(AppContext.BaseDirectory, "Data"); }
    }

    /// <summary>Forgets every registered object and loaded asset.</summary>
    public static void Clear()
    {
        registry = new Dictionary<string, List<Object>>();
        sceneEntries = new Dictionary<string, JObject>();
        placeholders = null;
    }

    public static void Register(Object obj)
    {
        Register(obj.name, obj);
    }

    public static void Register(string name, Object obj)
    {
        List<Object> list;
        if (!registry.TryGetValue(name, out list))
            registry[name] = list = new List<Object>();
        if (!list.Contains(obj))
            list.Add(obj);
    }

    /// <summary>The registered object or loaded asset of that name usable as T, or null.</summary>
    public static T Get<T>(string name) where T : Object
    {
        return (T)Find(name, typeof(T));
    }

    /// <summary>
    /// Creates every asset of the asset files (all Data/*.json but terms.json and Scene.json), then
    /// fills them, so references between assets resolve whatever their order.
    /// </summary>
    public static void Load()
    {
        List<KeyValuePair<Object, JObject>> created = new List<KeyValuePair<Object, JObject>>();
        string[] files = Directory.GetFiles(DataFolder, "*.json");
        Array.Sort(files, StringComparer.Ordinal);
        foreach (string file in files)
        {
            string fileName = Path.GetFileName(file);
            if (fileName == "terms.json")
                continue;
            JArray items = JArray.Parse(File.ReadAllText(file));
            if (fileName == "Scene.json")
            {
                foreach (JObject entry in items)
                    sceneEntries[(string)entry["name"]] = entry;
                continue;
            }
            foreach (JObject item in items)
            {
                Type type = FindType((string)item["$type"]);
                if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type))
                {
                    Debug.LogError("Data " + fileName + ": unknown asset type " + item["$type"]);
                    continue;
                }
                ScriptableObject asset = ScriptableObject.CreateInstance(type);
                asset.name = (string)item["name"];
                // A config class may declare its own "name" field (LevelsGroupConfig); it gets the same value.
                FieldInfo nameField = FindField(type, "name");
                if (nameField != null && nameField.FieldType == typeof(string))
                    nameField.SetValue(asset, asset.name);
                Register(asset);
                created.Add(new KeyValuePair<Object, JObject>(asset, item));
            }
        }
        foreach (KeyValuePair<Object, JObject> pair in created)
        {
            Fill(pair.Key, pair.Value);
            FillDefaults(pair.Key, 0);
        }
    }

    /// <summary>
    /// Sets the fields of a scene component from the Data/Scene.json entry of that name (default:
    /// the component's type name). Only the fields the entry lists change.
    /// </summary>
    public static bool Apply(object target, string entry = null)
    {
        JObject json;
        if (!sceneEntries.TryGetValue(entry ?? target.GetType().Name, out json))
        {
            Debug.LogWarning("Data Scene.json: no entry " + (entry ?? target.GetType().Name));
            return false;
        }
        Fill(target, json);
        return true;
    }

    /// <summary>Sets the serialized fields of target named in json ("$" keys and "name" are skipped).</summary>
    public static void Fill(object target, JObject json)
    {
        Type type = target.GetType();
        foreach (JProperty prop in json.Properties())
        {
            if (prop.Name.StartsWith("$") || prop.Name == "name")
                continue;
            FieldInfo field = FindField(type, prop.Name);
            if (field == null)
            {
                Debug.LogWarning("Data: " + type.Name + " has no serialized field " + prop.Name);
                continue;
            }
            field.SetValue(target, Convert(prop.Value, field.FieldType));
        }
    }

    static object Convert(JToken token, Type type)
    {
        if (token.Type == JTokenType.Null)
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        if (typeof(Object).IsAssignableFrom(type))
            return Resolve((string)token, type);
        if (type == typeof(string))
            return token.Type == JTokenType.String ? (string)token : token.ToString();
        if (type.IsEnum)
            return token.Type == JTokenType.Integer ? Enum.ToObject(type, (long)token) : Enum.Parse(type, (string)token);
        if (type.IsPrimitive || type == typeof(decimal))
            return token.ToObject(type);
        if (type.IsArray && token is JArray)
        {
            JArray items = (JArray)token;
            Array array = Array.CreateInstance(type.GetElementType(), items.Count);
            for (int i = 0; i < items.Count; i++)
                array.SetValue(Convert(items[i], type.GetElementType()), i);
            return array;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && token is JArray)
        {
            IList list = (IList)Activator.CreateInstance(type);
            foreach (JToken item in (JArray)token)
                list.Add(Convert(item, type.GetGenericArguments()[0]));
            return list;
        }
        if (token.Type == JTokenType.String)
            return FromString((string)token, type);
        if (token is JObject)
        {
            object value = NewInstance(type);
            Fill(value, (JObject)token);
            FillDefaults(value, 1);
            return value;
        }
        if (token is JArray && type.IsValueType)
        {
            // A struct written as a list of its fields in declaration order, e.g. [r, g, b, a].
            object value = Activator.CreateInstance(type);
            FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            JArray items = (JArray)token;
            for (int i = 0; i < items.Count && i < fields.Length; i++)
                fields[i].SetValue(value, Convert(items[i], fields[i].FieldType));
            return value;
        }
        return token.ToObject(type);
    }

    /// <summary>A value made from one string, as an I2 LocalizedString is made from its term.</summary>
    static object FromString(string text, Type type)
    {
        foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
        {
            ParameterInfo[] parameters = method.GetParameters();
            if (method.Name == "op_Implicit" && method.ReturnType == type && parameters.Length == 1 && parameters[0].ParameterType == typeof(string))
                return method.Invoke(null, new object[] { text });
        }
        ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(string) }, null);
        if (ctor != null)
            return ctor.Invoke(new object[] { text });
        object value = NewInstance(type);
        foreach (FieldInfo field in SerializedFields(type))
        {
            if (field.FieldType == typeof(string))
            {
                field.SetValue(value, text);
                return value;
            }
        }
        throw new FormatException("Data: a " + type.Name + " cannot be made from \"" + text + "\"");
    }

    /// <summary>
    /// Gives every still-null array, list, string and [Serializable] class field an empty value,
    /// as Unity's deserializer leaves none of them null.
    /// </summary>
    static void FillDefaults(object target, int depth)
    {
        foreach (FieldInfo field in SerializedFields(target.GetType()))
        {
            if (field.FieldType.IsValueType || field.GetValue(target) != null)
                continue;
            Type type = field.FieldType;
            if (type == typeof(string))
                field.SetValue(target, string.Empty);
            else if (type.IsArray)
                field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                field.SetValue(target, Activator.CreateInstance(type));
            else if (depth < 7 && IsSerializableClass(type))
            {
                object value = NewInstance(type);
                FillDefaults(value, depth + 1);
                field.SetValue(target, value);
            }
        }
    }

    static bool IsSerializableClass(Type type)
    {
        return type.IsClass && !type.IsAbstract && !type.IsGenericType && type.IsDefined(typeof(SerializableAttribute), false)
            && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type)
            && (type.Namespace == null || !type.Namespace.StartsWith("System"));
    }

    static object NewInstance(Type type)
    {
        if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            return Activator.CreateInstance(type, true);
        return RuntimeHelpers.GetUninitializedObject(type);
    }

    static Object Resolve(string name, Type type)
    {
        if (string.IsNullOrEmpty(name))
            return null;
        return Find(name, type) ?? Placeholder(name, type);
    }

    static Object Find(string name, Type type)
    {
        List<Object> list;
        if (name == null || !registry.TryGetValue(name, out list))
            return null;
        foreach (Object obj in list)
        {
            if (obj == null)
                continue;
            if (type.IsInstanceOfType(obj))
                return obj;
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null && type == typeof(GameObject))
                return go;
            if (go != null && typeof(Component).IsAssignableFrom(type))
            {
                Component c = (Component)CallGeneric(go, "GetComponent", type);
                if (c != null)
                    return c;
            }
        }
        return null;
    }

    /// <summary>
    /// Missing art is a blank placeholder: a name nobody registered becomes an empty object of the
    /// field's type (a sprite, clip, texture... or, for a component or GameObject, a new object of
    /// that name under an inactive holder), made once per name.
    /// </summary>
    static Object Placeholder(string name, Type type)
    {
        Object obj = null;
        try
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (placeholders == null)
                {
                    placeholders = new GameObject("AssetPlaceholders");
                    placeholders.SetActive(false);
                }
                GameObject go = new GameObject(name);
                go.transform.SetParent(placeholders.transform, false);
                Register(go);
                Debug.LogWarning("Data: nothing registered as " + name + "; using a blank " + type.Name);
                if (type == typeof(GameObject))
                    return go;
                return (Component)CallGeneric(go, "GetComponent", type) ?? (Component)CallGeneric(go, "AddComponent", type);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
                obj = ScriptableObject.CreateInstance(type);
            else
                obj = (Object)NewInstance(type);
        }
        catch (Exception e)
        {
            Debug.LogError("Data: no placeholder " + type.Name + " for " + name + ": " + e.Message);
            return null;
        }
        obj.name = name;
        Register(obj);
        return obj;
    }

    /// <summary>Fields Unity would serialize: public or [SerializeField], not static, const, readonly or [NonSerialized].</summary>
    static IEnumerable<FieldInfo> SerializedFields(Type type)
    {
        List<FieldInfo> fields = new List<FieldInfo>();
        for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false))
                    continue;
                if (field.IsPublic || field.IsDefined(typeof(SerializeField), true) || type.IsValueType)
                    fields.Add(field);
            }
        }
        return fields;
    }

    /// <summary>Calls go.GetComponent&lt;T&gt;() or go.AddComponent&lt;T&gt;() for a type known at run time.</summary>
    static object CallGeneric(GameObject go, string method, Type type)
    {
        foreach (MethodInfo m in typeof(GameObject).GetMethods())
            if (m.Name == method && m.IsGenericMethodDefinition && m.GetParameters().Length == 0)
                return m.MakeGenericMethod(type).Invoke(go, null);
        return null;
    }

    static FieldInfo FindField(Type type, string name)
    {
        foreach (FieldInfo field in SerializedFields(type))
            if (field.Name == name)
                return field;
        return null;
    }

    static Type FindType(string name)
    {
        Type type;
        if (name == null)
            return null;
        if (types.TryGetValue(name, out type))
            return type;
        List<Assembly> assemblies = new List<Assembly> { typeof(GameConfig).Assembly, typeof(Object).Assembly };
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            if (!assemblies.Contains(assembly))
                assemblies.Add(assembly);
        foreach (Assembly assembly in assemblies)
        {
            Type[] all;
            try { all = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { all = e.Types; }
            foreach (Type t in all)
            {
                if (t != null && (t.FullName == name || t.Name == name))
                {
                    types[name] = t;
                    return t;
                }
            }
        }
        return null;
    }
}
