// Part of the host, which does the Unity engine's part: helpers that build a scene's objects in
// code as Unity's scene files and the Inspector would have.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Creates objects, prefabs and components, and wires the Inspector's button listeners.
/// </summary>
public static class Build
{
    static GameObject prefabs;

    /// <summary>
    /// A new object, under parent when one is given.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    /// <summary>
    /// A new object, under parent when one is given, with a component of type T whose unset UI
    /// fields are filled.
    /// </summary>
    public static T Obj<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Add<T>(Obj(name, parent, active));
    }

    /// <summary>
    /// A prefab: an object that stays out of the scene (under an inactive object kept across
    /// loads), so it gets no messages until it is instantiated.
    /// </summary>
    public static GameObject Prefab(string name)
    {
        if (!prefabs)
        {
            prefabs = Obj("Prefabs", null, false);
            UnityEngine.Object.DontDestroyOnLoad(prefabs);
        }
        return Obj(name, prefabs.transform);
    }

    /// <summary>
    /// Adds a component of type T and fills its unset UI fields.
    /// </summary>
    public static T Add<T>(GameObject go) where T : Component
    {
        return Fill(go.AddComponent<T>());
    }

    /// <summary>
    /// Gives each unset public field of a UI type (or GameObject or Transform) a fresh child
    /// object named after the field, holding that component.
    /// </summary>
    public static T Fill<T>(T component) where T : Component
    {
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            object value = field.GetValue(component);
            if ((value is UnityEngine.Object unityObject && unityObject) || !IsUI(type))
            {
                continue;
            }
            GameObject child = Obj(field.Name, component.transform);
            if (type == typeof(GameObject))
            {
                field.SetValue(component, child);
            }
            else if (type == typeof(Transform) || type == typeof(RectTransform))
            {
                field.SetValue(component, child.transform);
            }
            else
            {
                Type added = type == typeof(TMP_Text) ? typeof(TextMeshProUGUI) : type == typeof(Graphic) ? typeof(Image) : type;
                field.SetValue(component, child.AddComponent(added));
            }
        }
        return component;
    }

    static bool IsUI(Type type)
    {
        return type == typeof(GameObject) || typeof(Transform).IsAssignableFrom(type)
            || type.Namespace == "UnityEngine.UI" || type.Namespace == "TMPro" || type == typeof(CanvasGroup);
    }

    /// <summary>
    /// A click listener as the Inspector sets it, so it is kept when the object is instantiated.
    /// </summary>
    public static void OnClick(Button button, UnityAction call)
    {
        UnityEventTools.AddPersistentListener(button.onClick, call);
    }
}
