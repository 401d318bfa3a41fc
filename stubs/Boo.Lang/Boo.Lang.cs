// Stand-in for the Boo.Lang runtime library: GameFlow.4.cs names the namespace and uses nothing in
// it, and no registry serves the package.
namespace Boo.Lang
{
}
