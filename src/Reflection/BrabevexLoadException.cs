/*
 * Exception type whose fixed Id of 1006 lets BrabevexException.GetObject rebuild it from a stored
 * exception row.
 */
using Brabevex.Context;

namespace Brabevex.Reflection {

	public class BrabevexLoadException : BrabevexException {

		public BrabevexLoadException(string message) : base(message) {
		}

		public BrabevexLoadException(string message, System.Exception innerExc) : base(message, innerExc) {
		}

		public BrabevexLoadException(BrabevexThreadContext thread) : base(thread) {
		}

		public override short Id {
			get { return 1006; }
		}
	}
}
