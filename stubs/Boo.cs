// Stand-in for the Boo language runtime that UnityScript-converted scripts call (the Boo.Lang
// package is not served): string concatenation.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) => lhs + rhs;
	}
}
