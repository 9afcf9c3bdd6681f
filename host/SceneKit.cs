// Helpers for the scene builders: GameObjects and UI elements made as the editor would, persistent
// button listeners, and blank placeholders for the art a scene would hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// A scene is built under an inactive holder, so no script wakes before the builder has set its
/// fields, as the engine loads a scene with its serialized fields in place. EndScene gives the
/// still-empty fields their blank values and then hands the root objects to the scene in the order
/// they were made: that is the order of their Awake, OnEnable and Start.
/// </summary>
public static class SceneKit
{
    static GameObject building;
    static List<Component> made = new List<Component>();
    static List<KeyValuePair<RectTransform, float>> layouts = new List<KeyValuePair<RectTransform, float>>();

    public static void BeginScene()
    {
        made.Clear();
        layouts.Clear();
        building = new GameObject("Building");
        building.SetActive(false);
    }

    public static void EndScene()
    {
        foreach (Component c in made.ToArray())
        {
            Blanks.Fill(c);
        }
        List<Transform> roots = new List<Transform>();
        for (int i = 0; i < building.transform.childCount; i++)
        {
            roots.Add(building.transform.GetChild(i));
        }
        foreach (Transform root in roots)
        {
            root.SetParent(null, true);
        }
        Object.DestroyImmediate(building);
        building = null;
        made.Clear();
    }

    /// <summary>A GameObject under parent, or a root object of the scene when parent is null.</summary>
    public static GameObject Obj(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent != null ? parent : building.transform, false);
        return go;
    }

    /// <summary>A GameObject at a local position.</summary>
    public static GameObject Obj(string name, Transform parent, Vector3 position)
    {
        GameObject go = Obj(name, parent);
        go.transform.localPosition = position;
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        made.Add(c);
        return c;
    }

    /// <summary>
    /// A UI element: its centre at (x, y) from the parent's centre, w by h pixels. Canvases sit on the
    /// screen's centre, so world units of the UI are screen pixels.
    /// </summary>
    public static RectTransform Ui(string name, Transform parent, float x, float y, float w, float h)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent != null ? parent : building.transform, false);
        RectTransform rt = (RectTransform)go.transform;
        rt.localPosition = new Vector3(x, y, 0f);
        rt.sizeDelta = new Vector2(w, h);
        return rt;
    }

    /// <summary>A full-size child of the parent rectangle.</summary>
    public static RectTransform Ui(string name, RectTransform parent)
    {
        return Ui(name, parent, 0f, 0f, parent.sizeDelta.x, parent.sizeDelta.y);
    }

    public static Image Image(string name, Transform parent, float x, float y, float w, float h)
    {
        return Add<Image>(Ui(name, parent, x, y, w, h).gameObject);
    }

    public static TextMeshProUGUI Text(string name, Transform parent, float x, float y, float w, float h, string text = "")
    {
        TextMeshProUGUI label = Add<TextMeshProUGUI>(Ui(name, parent, x, y, w, h).gameObject);
        label.text = text;
        label.fontSize = 36f;
        return label;
    }

    /// <summary>A button with its image and, when a caption is given, a "Label" text child.</summary>
    public static Button Button(string name, Transform parent, float x, float y, float w, float h, string caption = null)
    {
        RectTransform rt = Ui(name, parent, x, y, w, h);
        Add<Image>(rt.gameObject);
        Button button = Add<Button>(rt.gameObject);
        if (caption != null)
        {
            Text("Label", rt, 0f, 0f, w, h, caption);
        }
        return button;
    }

    /// <summary>The persistent onClick listener the inspector would set: a method with no argument.</summary>
    public static void OnClick(Button button, UnityAction call)
    {
        UnityEventTools.AddPersistentListener(button.onClick, call);
    }

    /// <summary>
    /// The onClick listener that shows or hides a GameObject (in the inspector, GameObject.SetActive
    /// with a bool argument). The editor API here wires only methods without an argument or with an
    /// int, so this one is added as a listener of the scene's button.
    /// </summary>
    public static void OnClick(Button button, GameObject target, bool show)
    {
        Shows(button.onClick, target, show);
    }

    /// <summary>An event that shows or hides a GameObject (see OnClick).</summary>
    public static void Shows(UnityEvent unityEvent, GameObject target, bool show)
    {
        unityEvent.AddListener(() => target.SetActive(show));
    }

    /// <summary>A serialized I2 term, as the inspector holds it.</summary>
    public static I2.Loc.LocalizedString Term(string term)
    {
        I2.Loc.LocalizedString localized = new I2.Loc.LocalizedString();
        localized.mTerm = term;
        return localized;
    }

    public static void OnClick(Button button, UnityAction<int> call, int argument)
    {
        UnityEventTools.AddIntPersistentListener(button.onClick, call, argument);
    }

    /// <summary>
    /// Children of content stacked top-down, as the engine's vertical layout group arranges a list;
    /// LayoutPass places them after each frame.
    /// </summary>
    public static void VerticalLayout(RectTransform content, float spacing)
    {
        layouts.Add(new KeyValuePair<RectTransform, float>(content, spacing));
    }

    public static void LayoutPass()
    {
        foreach (KeyValuePair<RectTransform, float> layout in layouts)
        {
            RectTransform content = layout.Key;
            if (content == null || !content.gameObject.activeInHierarchy)
            {
                continue;
            }
            float y = content.sizeDelta.y / 2f;
            for (int i = 0; i < content.childCount; i++)
            {
                RectTransform child = content.GetChild(i) as RectTransform;
                if (child == null || !child.gameObject.activeSelf)
                {
                    continue;
                }
                child.localPosition = new Vector3(0f, y - child.sizeDelta.y / 2f, 0f);
                y -= child.sizeDelta.y + layout.Value;
            }
        }
    }

    /// <summary>An animation that plays a clip of that length, sending the message at its end.</summary>
    public static Animation Animation(GameObject go, float length, string endMessage = null)
    {
        Animation anim = Add<Animation>(go);
        anim.clip = new AnimationClip();
        anim.clip.name = go.name + "Clip";
        anim.clip.length = length;
        if (endMessage != null)
        {
            anim.clip.events = new AnimationEvent[] { new AnimationEvent { time = length, functionName = endMessage } };
        }
        return anim;
    }
}

/// <summary>
/// What the engine's loader gives a script's serialized fields that the scene left empty: strings,
/// arrays, lists and [Serializable] classes an empty value, and fields of an engine asset type
/// (sprites, materials, textures, meshes, mixer groups...) a blank placeholder, so missing art reads
/// as blank. Sound clips stay empty: the game plays nothing for a sample without a clip. References
/// to objects and components stay as the builder wired them: an empty one is a link the scripts set
/// at run time (a shot's target, a bar's followed ship), as on a prefab.
/// </summary>
public static class Blanks
{
    static Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

    public static void Fill(Component c)
    {
        if (c != null && c.GetType().Assembly == typeof(EngineSupportClass).Assembly)
        {
            FillFields(c, 0);
        }
    }

    static void FillFields(object target, int depth)
    {
        if (depth > 4)
        {
            return;
        }
        foreach (FieldInfo f in SerializedFields(target.GetType()))
        {
            Type t = f.FieldType;
            object value = f.GetValue(target);
            if (t == typeof(string))
            {
                if (value == null)
                {
                    f.SetValue(target, string.Empty);
                }
            }
            else if (t.IsArray)
            {
                Type element = t.GetElementType();
                if (value == null)
                {
                    f.SetValue(target, Array.CreateInstance(element, 0));
                }
                else if (IsInline(element))
                {
                    Array array = (Array)value;
                    for (int i = 0; i < array.Length; i++)
                    {
                        if (array.GetValue(i) == null)
                        {
                            array.SetValue(Activator.CreateInstance(element, true), i);
                        }
                        FillFields(array.GetValue(i), depth + 1);
                    }
                }
            }
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (value == null)
                {
                    f.SetValue(target, Activator.CreateInstance(t));
                }
            }
            else if (typeof(Object).IsAssignableFrom(t))
            {
                if ((Object)value == null && IsEngineType(t))
                {
                    f.SetValue(target, Placeholder(t, f.Name));
                }
            }
            else if (IsInline(t))
            {
                if (value == null)
                {
                    value = Activator.CreateInstance(t, true);
                    f.SetValue(target, value);
                }
                FillFields(value, depth + 1);
            }
        }
    }

    /// <summary>A class the engine serializes inside its owner (never null there).</summary>
    static bool IsInline(Type t)
    {
        if (!t.IsClass || t.IsAbstract || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t))
        {
            return false;
        }
        if (t.Namespace != null && (t.Namespace.StartsWith("System") || t.Namespace == "GameLogicEngine"))
        {
            return false;
        }
        if (!t.IsDefined(typeof(SerializableAttribute), false) && !typeof(UnityEventBase).IsAssignableFrom(t))
        {
            return false;
        }
        return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
    }

    /// <summary>An engine asset type: not a scene object or component, and not a sound clip.</summary>
    static bool IsEngineType(Type t)
    {
        if (t.Assembly != typeof(GameObject).Assembly || t.IsAbstract)
        {
            return false;
        }
        return t != typeof(Object) && t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t) && t != typeof(AudioClip);
    }

    static Object Placeholder(Type t, string name)
    {
        if (!typeof(ScriptableObject).IsAssignableFrom(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
        {
            return null;
        }
        Object blank = typeof(ScriptableObject).IsAssignableFrom(t)
            ? ScriptableObject.CreateInstance(t)
            : (Object)Activator.CreateInstance(t, true);
        blank.name = name;
        return blank;
    }

    static FieldInfo[] SerializedFields(Type type)
    {
        FieldInfo[] found;
        if (fields.TryGetValue(type, out found))
        {
            return found;
        }
        List<FieldInfo> list = new List<FieldInfo>();
        for (Type t = type; t != null && t != typeof(object) && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                {
                    list.Add(f);
                }
            }
        }
        return fields[type] = list.ToArray();
    }
}
