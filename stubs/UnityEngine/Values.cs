// Stand-in for the Unity engine's value types and static services (skeleton; members follow the callers).
using System;
namespace UnityEngine
{
	public struct Vector2 { }
	public struct Vector3 { }
	public struct Vector4 { }
	public struct Quaternion { }
	public struct Matrix4x4 { }
	public struct Color { }
	public struct Color32 { }
	public struct Rect { }
	public struct Bounds { }
	public struct Ray { }
	public struct RaycastHit { }
	public struct LayerMask { }
	public struct Touch { }
	public struct Resolution { }
	public struct Keyframe { }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None }
	public enum RuntimePlatform { }
	public static class Mathf { }
	public static class Random { }
	public static class Debug { }
	public static class Time { }
	public static class Screen { }
	public static class Application { }
	public static class Input { }
	public static class PlayerPrefs { }
	public static class Resources { }
	public static class SystemInfo { }
}
