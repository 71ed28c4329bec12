// Stand-in for namespaces that src/ only names in a `using` (TMPro, BayatGames.SaveGameFree, Bombebommen,
// NodeCanvas.Tasks.Actions, NodeCanvas.Framework.Internal and the DOTween namespaces that
// DOTweenAnimationExtensions.cs imports): not the real libraries; each holds one internal placeholder type so that
// the namespace exists.
namespace TMPro { internal class Placeholder { } }
namespace BayatGames.SaveGameFree { internal class Placeholder { } }
namespace BayatGames.SaveGameFree.Serializers { internal class Placeholder { } }
namespace BayatGames.SaveGameFree.Examples { internal class Placeholder { } }
namespace Bombebommen { internal class Placeholder { } }
namespace NodeCanvas.Tasks.Actions { internal class Placeholder { } }
namespace NodeCanvas.Framework.Internal { internal class Placeholder { } }
namespace DG.Tweening.Core.Enums { internal class Placeholder { } }
namespace DG.Tweening.Plugins { internal class Placeholder { } }
namespace DG.Tweening.Plugins.Options { internal class Placeholder { } }
namespace DG.Tweening.Plugins.Core.PathCore { internal class Placeholder { } }
