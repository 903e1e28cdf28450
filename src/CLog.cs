/*
 * Static helpers that send messages to Unity's console as info, error or warning. The overloads
 * that take an object put its runtime type name in brackets in front.
 */
using UnityEngine;


public class CLog
{
	private const bool DEBUG = true;


	public static void Log(string message)
	{
		Debug.Log (message);
	}

	public static void Log(object obj, string message)
	{
		// For example, Log(this, "Initialized") from AdmobManager prints "[AdmobManager]
		// Initialized".
		Debug.Log ("[" + obj.GetType().Name + "] " + message);
	}

	public static void Err(string message)
	{
		Debug.LogError (message);
	}

	public static void Err(object obj, string message)
	{
		Debug.LogError ("[" + obj.GetType().Name + "] " + message);
	}

	public static void Warn(string message)
	{
		Debug.LogWarning (message);
	}

	public static void Warn(object obj, string message)
	{
		Debug.LogWarning ("[" + obj.GetType().Name + "] " + message);
	}
}
