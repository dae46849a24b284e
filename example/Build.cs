// Small helpers the scene builders use to make objects the way the Unity editor would.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Creates GameObjects with their components the way the editor would place them, and sets their
/// local transform through chainable calls. Make is the base: it builds the object with the given
/// component types and, under a parent, resets local position, rotation and scale. At, Scaled,
/// Tagged and Hidden each change one setting and return the same object, so a builder can write
/// Make(...).At(...).Tagged(...). Add, Label, Button and Sphere are shortcuts built on Make.
/// </summary>
static class Build
{
    /// <summary>A new object under parent, at its parent's origin.</summary>
    public static GameObject Make(string name, GameObject parent, params Type[] types)
    {
        var made = new GameObject(name, types);
        if (parent != null)
        {
            // SetParent with one argument keeps the world position, so the three resets after it
            // are what put the object at the parent's origin with no rotation and unit scale.
            made.transform.SetParent(parent.transform);
            made.transform.localPosition = Vector3.zero;
            made.transform.localRotation = Quaternion.identity;
            made.transform.localScale = new Vector3(1, 1, 1);
        }
        return made;
    }

    public static GameObject At(this GameObject g, float x, float y, float z)
    {
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    public static GameObject Scaled(this GameObject g, float scale)
    {
        g.transform.localScale = new Vector3(scale, scale, scale);
        return g;
    }

    public static GameObject Tagged(this GameObject g, string tag)
    {
        g.tag = tag;
        return g;
    }

    public static GameObject Hidden(this GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    public static T Add<T>(GameObject parent, string name) where T : Component => Make(name, parent, typeof(T)).GetComponent<T>();

    public static TextMeshProUGUI Label(GameObject parent, string name, string text)
    {
        var label = Add<TextMeshProUGUI>(parent, name);
        label.text = text;
        return label;
    }

    public static Button Button(GameObject parent, string name, UnityAction onClick)
    {
        var button = Make(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        // A null action adds no listener, for buttons whose caller wires them itself or gives them
        // another script.
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    public static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>A glowing sphere: renderer, light and trail, as the menu and level spheres have.</summary>
    public static GameObject Sphere(string name, GameObject parent, float scale) =>
        Make(name, parent, typeof(Renderer), typeof(Light), typeof(TrailRenderer)).Scaled(scale);
}
