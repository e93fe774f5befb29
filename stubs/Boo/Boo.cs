// Stand-in for the Boo and UnityScript runtime (skeleton).
using System;
namespace Boo.Lang { public class DuckTypedAttribute : Attribute { } }
namespace Boo.Lang.Runtime { public static class RuntimeServices { } }
namespace UnityScript.Lang { public static class UnityRuntimeServices { } }
