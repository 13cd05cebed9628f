/*
 * Static logging calls shaped like Unity's Debug Log, LogError, LogException, LogWarning and
 * print. Every body is empty, so calls routed through this class write nothing and have no side
 * effects.
 */
using System;
using UnityEngine;

public class BribeviaDebug : MonoBehaviour
{
    public static void Log(object message)
    {
    }

    public static void Log(object message, UnityEngine.Object context)
    {
    }

    public static void LogError(object message)
    {
    }

    public static void LogError(object message, UnityEngine.Object context)
    {
    }

    public static void LogException(Exception exception)
    {
    }

    public static void LogError(Exception exception, UnityEngine.Object context)
    {
    }

    public static void LogWarning(object message)
    {
    }

    public static void LogWarning(object message, UnityEngine.Object context)
    {
    }

    public static void print(object message)
    {
    }

}
