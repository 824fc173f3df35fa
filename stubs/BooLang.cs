// Plain stand-in for the Boo.Lang library, which no registry serves: Player.cs names the
// namespace and uses nothing of it. A namespace that other assemblies can see needs a type.
namespace Boo.Lang
{
	/// <summary>
	/// Holds the namespace; nothing uses it.
	/// </summary>
	internal static class Namespace
	{
	}
}
