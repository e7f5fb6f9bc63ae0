using System;
using UnityEngine;
using UnityStandIn;

/// <summary>
/// Pieces several scene builders make: a child object, a child holding one component, the main
/// camera, and the coin that flies to the balance.
/// </summary>
internal static class SceneParts
{
    /// <summary>
    /// A new object under parent with the given components.
    /// </summary>
    internal static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject child = new GameObject(name, components);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    /// <summary>
    /// A new object under parent holding one component T (for Transform and RectTransform, its
    /// own transform).
    /// </summary>
    internal static T Make<T>(string name, Transform parent, bool active = true) where T : Component
    {
        GameObject go = Child(parent.gameObject, name);
        go.SetActive(active);
        if (typeof(Transform).IsAssignableFrom(typeof(T)))
        {
            return (T)(Component)go.transform;
        }
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The scene's camera, tagged MainCamera, which Camera.main finds.
    /// </summary>
    internal static void MainCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
    }

    /// <summary>
    /// A coin flying to the balance.
    /// </summary>
    internal static GameObject RubyFlyPrefab()
    {
        return Prefabs.Build(() =>
        {
            GameObject ruby = new GameObject("RubyFly");
            RubyFly fly = ruby.AddComponent<RubyFly>();
            fly._sprite = ruby.AddComponent<SpriteRenderer>();
            return ruby;
        });
    }
}
