// Plain stand-in for Boo's runtime helpers, which the scripts converted from Boo still call.
namespace Boo.Lang.Runtime {

	public static class RuntimeServices {

		public static string op_Addition (string lhs, string rhs) {
			return lhs + rhs;
		}

		public static float UnboxSingle (object value) {
			return System.Convert.ToSingle (value);
		}

	}

}
