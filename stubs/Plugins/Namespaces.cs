// Empty declarations of the outside namespaces that src/ imports but uses nothing from.
namespace KGUI { internal static class NamespaceMarker { } }
namespace KGUI.Element { internal static class NamespaceMarker { } }
namespace KXSGCodec { internal static class NamespaceMarker { } }
namespace Inspire.ServerBase { internal static class NamespaceMarker { } }
namespace Engine.Utility { internal static class NamespaceMarker { } }
namespace JsonFx.Json { internal static class NamespaceMarker { } }
