/*
 * Exception raised for malformed input values, such as an IP part above 255; its Id of 1007 is
 * what BrabevexException.GetObject maps back to this type.
 */
using Brabevex.Context;

namespace Brabevex.Primitive {

	public class BrabevexInvalidFormatException : BrabevexException {

		public BrabevexInvalidFormatException(string message) : base(message) {
		}

		public BrabevexInvalidFormatException(string message, System.Exception innerExc) : base(message, innerExc) {
		}

		public BrabevexInvalidFormatException(BrabevexThreadContext thread) : base(thread) {
		}

		public override short Id {
			get { return 1007; }
		}
	}
}
