// TEMPORARY placeholders so that imported namespaces resolve while the build is brought up; each is
// replaced by a real stand-in (or its using line dropped) once the code shows what it takes from it.
namespace UnityEngine.Rendering { public class _Placeholder { } }
