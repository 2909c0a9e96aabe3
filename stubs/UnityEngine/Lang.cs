// Stand-in for the engine's script runtime (not the runtime itself): what the converted scripts
// call from UnityScript.Lang, and the Boo.Lang namespace that they import.
namespace UnityScript.Lang
{
    public static class Extensions
    {
        public static int get_length(System.Array array) { return array.Length; }
    }
}

namespace Boo.Lang
{
    // The scripts import this namespace and use nothing from it.
    internal static class Runtime { }
}
