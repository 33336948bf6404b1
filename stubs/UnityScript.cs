// A plain stand-in for the Unity engine: the namespaces that Auto_select.cs imports and does not use.
namespace Boo.Lang {
}

namespace UnityScript.Lang {
}
