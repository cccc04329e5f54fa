// Stand-in for DOTween namespaces the code imports but takes no type from (DOTween): one internal placeholder each,
// so `using` compiles without adding names.
namespace DG.Tweening.Plugins.Options { internal static class Placeholder { } }

namespace DG.Tweening.Plugins.Core.PathCore { internal static class Placeholder { } }
