/*
 * Static logging entry points; every method body is empty, so calls compile but record nothing.
 */
using UnityEngine;

public class Logger : MonoBehaviour
{
    public static void on(string InMessage)
    {
    }
    public static void on(string InHeader, string InMessage)
    {
    }

    public static void info(string InMessage)
    {
    }

    public static void onWarning(string InMessage)
    {
    }
    public static void onError(string InMessage)
    {
    }
}
