// Stand-in for Unity namespaces the code imports but takes no type from (Unity engine): each is declared with one
// internal placeholder and no public type, so `using` compiles without adding names.
namespace UnityEngine.UI { internal static class Placeholder { } }

namespace UnityEngine.Events { internal static class Placeholder { } }

namespace UnityEngine.Internal { internal static class Placeholder { } }

namespace UnityEngine.EventSystems { internal static class Placeholder { } }

namespace UnityEngine.SocialPlatforms.Impl { internal static class Placeholder { } }
