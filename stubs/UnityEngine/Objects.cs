// Stand-in for the Unity engine's objects, components, frame and rendering/GUI/audio/physics state (skeleton).
using System;
namespace UnityEngine
{
	public class Object { }
	public class GameObject : Object { }
	public class Component : Object { }
	public class Transform : Component { }
	public class Behaviour : Component { }
	public class MonoBehaviour : Behaviour { }
	public class Camera : Behaviour { }
	public class AudioListener : Behaviour { }
	public class AudioSource : Behaviour { }
	public class Animation : Behaviour { }
	public class LensFlare : Behaviour { }
	public class GUIText : Behaviour { }
	public class Light : Behaviour { }
	public class Renderer : Component { }
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class MeshFilter : Component { }
	public class Collider : Component { }
	public class SphereCollider : Collider { }
	public class BoxCollider : Collider { }
	public class MeshCollider : Collider { }
	public class Rigidbody : Component { }
	public class ParticleEmitter : Component { }
	public class Collision { }
	public class Material : Object { }
	public class Shader : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class RenderTexture : Texture { }
	public class Cubemap : Texture { }
	public class Mesh : Object { }
	public class Font : Object { }
	public class AudioClip : Object { }
	public class TextAsset : Object { }
	public class GUISkin : Object { }
	public class GUIStyle { }
	public class GUIContent { }
	public class RectOffset { }
	public class AsyncOperation { }
	public class Event { }
	public static class GUI { }
	public static class GUILayout { }
	public static class GUIUtility { }
	public static class GL { }
	public static class Graphics { }
	public static class Physics { }
	public static class RenderSettings { }
	public static class QualitySettings { }
	public class AndroidJavaObject { }
	public class AndroidJavaClass : AndroidJavaObject { }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }
	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }
	public enum EventType { }
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	public class Coroutine { }
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { public WaitForSeconds(float s) { } }
}
