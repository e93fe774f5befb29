// TEMPORARY placeholders so that imported namespaces resolve while the build is brought up; each is
// replaced by a real stand-in (or its using line dropped) once the code shows what it takes from it.
namespace ProtoBuffer { public class _Placeholder { } }
namespace SA.Common.Base { public class _Placeholder { } }
namespace PEngine.PSDK { public class _Placeholder { } }
namespace GameManager { public class _Placeholder { } }
namespace GameCmn { public class _Placeholder { } }
namespace ConfigData { public class _Placeholder { } }
namespace UtilityTool { public class _Placeholder { } }
namespace RealRace { public class _Placeholder { } }
namespace BroadPlatform { public class _Placeholder { } }
namespace BroadPlatform.GameCenter.Achievement { public class _Placeholder { } }
namespace Mono.Xml { public class _Placeholder { } }
namespace UnityEngine.Rendering { public class _Placeholder { } }
