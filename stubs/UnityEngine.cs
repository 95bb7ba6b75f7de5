// Stand-in for the Unity engine: called members and a frame loop that the host steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>Marks a field that the scene sets.</summary>
public class SerializeField : Attribute
{
}

/// <summary>A drag delta.</summary>
public struct Vector2
{
    public float x;
}

/// <summary>Euler angles.</summary>
public struct Vector3
{
    public float y;
}

/// <summary>A rotation.</summary>
public struct Quaternion
{
    public Vector3 eulerAngles;
}

/// <summary>Float maths.</summary>
public static class Mathf
{
    public static float Abs(float value) => Math.Abs(value);
    public static float Lerp(float from, float to, float t) => from + (to - from) * Math.Clamp(t, 0f, 1f);
    public static float LerpAngle(float from, float to, float t) => Lerp(from, from + ((to - from) % 360 + 540) % 360 - 180, t);
}

/// <summary>The frame clock.</summary>
public static class Time
{
    public static float deltaTime;
}

/// <summary>A part of a GameObject.</summary>
public class Component
{
    public GameObject gameObject;
    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();

    internal void call(string name, object[] args = null) => GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args);
}

/// <summary>A GameObject's rotation.</summary>
public class Transform
{
    public Vector3 localEulerAngles;
    public Quaternion localRotation => new Quaternion { eulerAngles = localEulerAngles };
}

/// <summary>A collider.</summary>
public class BoxCollider : Component
{
    public bool enabled = true;
}

/// <summary>A script that the frame loop runs.</summary>
public class MonoBehaviour : Component
{
    static readonly List<MonoBehaviour> awake = new();
    bool started;
    readonly List<IEnumerator> routines = new();

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            routines.Add(routine);
        }
    }
    public void StopAllCoroutines() => routines.Clear();
    internal void activate()
    {
        if (!awake.Contains(this))
        {
            awake.Add(this);
            call("Awake");
        }
        call("OnEnable");
    }
    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        foreach (MonoBehaviour behaviour in awake.Where(behaviour => behaviour.gameObject.activeSelf).ToList())
        {
            if (!behaviour.started)
            {
                behaviour.started = true;
                behaviour.call("Start");
            }
            behaviour.call("Update");
        }
        // Here coroutines advance once per frame whatever they yield, and they keep running on
        // inactive objects. Unity waits on yield instructions such as WaitForSeconds and stops an
        // object's coroutines when it is deactivated.
        awake.ForEach(behaviour => behaviour.routines.RemoveAll(routine => !routine.MoveNext()));
    }
}

/// <summary>A scene object.</summary>
public class GameObject
{
    public Transform transform = new();
    public bool activeSelf { get; private set; } = true;
    internal readonly List<Component> components = new();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        if (activeSelf)
        {
            (component as MonoBehaviour)?.activate();
        }
        return component;
    }
    public void SetActive(bool value)
    {
        if (value && !activeSelf)
        {
            activeSelf = true;
            components.OfType<MonoBehaviour>().ToList().ForEach(behaviour => behaviour.activate());
        }
        // Deactivating calls no OnDisable here, unlike Unity.
        activeSelf = value;
    }
    public void SendMessage(string name, params object[] value)
    {
        // Only non-public methods are reached here, and a missing receiver is ignored. Unity's
        // SendMessage also calls public methods.
        components.ToList().ForEach(component => component.call(name, value));
    }
}
