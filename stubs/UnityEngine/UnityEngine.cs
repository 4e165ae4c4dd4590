// Stand-in for the Unity engine and the Android device: only what src/ and the start call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// Rotation is ignored in this stub, unlike Unity, which gives the clone that rotation.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
    {
        GameObject clone = new GameObject();
        original.components.ForEach(component => clone.Add((Component)component.MemberwiseClone()));
        clone.transform.position = position;
        parent.children.Add(clone.transform);
        return clone;
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    public readonly Transform transform;
    public GameObject() => transform = new Transform { gameObject = this };

    internal T Add<T>(T component) where T : Component
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public Component AddComponent(Type type) => Add((Component)Activator.CreateInstance(type));
    public T AddComponent<T>() where T : Component, new() => Add(new T());
    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// This stub searches only this object, unlike Unity, which also searches its children.
    /// </summary>
    public T GetComponentInChildren<T>() where T : Component => GetComponent<T>();

    public void SendMessage(string methodName)
    {
        foreach (Component component in components.ToList())
        {
            // This stub calls only non-public methods, unlike Unity, which calls public ones as
            // well.
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }
public class Transform : Component { public Vector3 position; public readonly List<Transform> children = new List<Transform>(); }
public record struct Vector3(float x, float y, float z);
public record struct Color(float r, float g, float b, float a = 1);
public struct Quaternion { public static Quaternion identity; }
public class SpriteRenderer : Component { public Color color; }
public class TextMesh : Component { public string text; }
public class Texture { }
public static class AudioListener { public static float volume = 1; }
public class WWW { public static string EscapeURL(string s) => WebUtility.UrlEncode(s); }
public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }

public class Animator : Component
{
    public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
    public void SetBool(string name, bool value) => parameters[name] = value;
    public bool GetBool(string name) => parameters.GetValueOrDefault(name);
    public void SetTrigger(string name) => parameters[name] = true;
}

public static class PlayerPrefs
{
    static readonly Dictionary<string, int> values = new Dictionary<string, int>();
    /// <summary>
    /// Values live only in memory for this process in this stub, unlike Unity, which keeps them
    /// between runs.
    /// </summary>
    public static int GetInt(string key, int defaultValue = 0) => values.GetValueOrDefault(key, defaultValue);
    public static void SetInt(string key, int value) => values[key] = value;
}

public static class Application
{
    public static string streamingAssetsPath => AppContext.BaseDirectory + "StreamingAssets";
    public static void OpenURL(string url) => Console.WriteLine("open " + url);
}

// The device: an object records the calls on it; a call without a result prints itself.
public class AndroidJavaObject
{
    readonly string name;
    string calls = "";
    public AndroidJavaObject(string className) => name = className;
    public T GetStatic<T>(string field) => (T)(typeof(T) == typeof(string) ? name + "." + field : (object)new AndroidJavaObject(name + "." + field));

    public T Call<T>(string methodName, params object[] args)
    {
        calls += $" {methodName}({string.Join(", ", args)})";
        return (T)(object)this;
    }

    public void Call(string methodName, params object[] args) => Console.WriteLine($"{name}.{methodName} {string.Join(", ", args)}");
    public override string ToString() => name + calls;
}

public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
