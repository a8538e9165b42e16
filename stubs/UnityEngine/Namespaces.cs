// Stand-in for the Unity engine (not the engine): namespaces that the game's scripts import
// but never use. A namespace exists for a compiler only when it holds a type, so each holds one
// empty internal class and nothing else.
namespace DG.Tweening { internal static class Kosong { } }
namespace SimpleJSON { internal static class Kosong { } }
namespace UnityEngine.Networking { internal static class Kosong { } }
namespace UnityEngine.U2D { internal static class Kosong { } }
namespace UnityEngine.Rendering { internal static class Kosong { } }
