// Stand-in for Boo.Lang (the Boo runtime that Unity's converted scripts call): string concatenation only.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) => lhs + rhs;
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;
	}
}
