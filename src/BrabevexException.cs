/*
 * Exceptions that carry a resource name, a key and a list of complement values, and a numeric Id
 * for each subclass so they can be written to a DataRow and rebuilt from one. The message text
 * lives in private fields, not in the base class. Constructors that take a raw message pass it to
 * BrabevexMessageManager.PersonalizeMessage, which may merge the complement values into it.
 * GetObject and GetMessage rebuild an exception from a row's ExcId and text columns, and
 * GetId(Exception) gives the Id for the other direction. Subclasses only override Id.
 */
using System;
using System.Data;
using Brabevex.Message;
using Brabevex.Context;


namespace Brabevex {

	public class BrabevexException : ApplicationException, IBrabevexMessage {

		public string Key {
			get { return brabevexKey; }
			set { brabevexKey = value; }
		}

		public string ResourceName {
			get { return brabevexResourceName; }
			set { brabevexResourceName = value; }
		}

        /// <summary>
        /// Reads brabevexMsg, not the base text, so the constructors that take only a resource name
        /// and key report an empty Message.
        /// </summary>
        public override string Message {
            get { return brabevexMsg; }
        }
        /// <summary>
        /// Callers assign brabevexMsgComplValues first, because this passes that field to
        /// PersonalizeMessage.
        /// </summary>
        private void SetMessage(string msg) {
            brabevexMsg = msg;
            PersonalizeMessage(brabevexMsgComplValues);
        }

		public string[] MessageComplValues {
			get { return brabevexMsgComplValues; }
		}

		/// <summary>
		/// Joins the complement values with "; ", so {"a","b"} gives "a; b". A null array gives "".
		/// </summary>
		public string MessageCompl  {
			get { 
				string message = "";
                    if (brabevexMsgComplValues != null) {
					for (int i=0; i< brabevexMsgComplValues.Length; i++) {
						if (i > 0) message += "; ";
						message += brabevexMsgComplValues[i];
					}
				}
				return message;
			}
		}


		private string		brabevexResourceName		= "";
		private string		brabevexKey				= "";
        private string      brabevexMsg                = "";
		/// <summary>
		/// Null means no complement values are pending. PersonalizeMessage sets it to null once the
		/// values have been merged into the message text.
		/// </summary>
		private string[]	brabevexMsgComplValues		= null;


		/// <summary>
		/// Goes through the single-complement overload, so the complement array is {""}, not null.
		/// MessageCompl then yields "".
		/// </summary>
		public BrabevexException(string resourceName, string key) : this(resourceName, key, "") 
		{
		}

		public BrabevexException(string resourceName, string key, string msgCompl) : this(resourceName, key, new string[] {msgCompl}) 
		{
		}

		public BrabevexException(string resourceName, string key, string msgCompl, System.Exception exception) : this(resourceName, key, new string[] {msgCompl}, exception) 
		{
			
		}


		public BrabevexException(System.Exception exception, string msgCompl) : this(exception, new string[] {msgCompl}) 
		{
		}


		/// <summary>
		/// The base class gets msg, but Message returns what SetMessage stores after
		/// personalization.
		/// </summary>
		public BrabevexException(string resourceName, string key, string msg, string msgCompl) : base(msg) {
			brabevexResourceName		= resourceName;
			brabevexKey				= key;
			brabevexMsgComplValues		= new string[] {msgCompl};
            SetMessage(msg);
		}

		/// <summary>
		/// SetMessage is not called here, so brabevexMsg keeps its initial "" and the values stay
		/// unmerged.
		/// </summary>
		public BrabevexException(string resourceName, string key, string[] complValues) : base("") {
			brabevexResourceName		= resourceName;
			brabevexKey				= key;
			brabevexMsgComplValues		= complValues;
		}

		public BrabevexException(string resourceName, string key, string[] complValues, System.Exception exception) : base("", exception) {
			brabevexResourceName		= resourceName;
			brabevexKey				= key;
			brabevexMsgComplValues		= complValues;
		}

		/// <summary>
		/// exception must not be null, because exception.Message is read before the body runs.
		/// </summary>
		public BrabevexException(System.Exception exception, string[] complValues): base(exception.Message, exception) {
			brabevexMsgComplValues		= complValues;
            SetMessage(exception.Message);
		}

		/// <summary>
		/// If the manager returns the text unchanged, the values are kept for FullMessage.
		/// Otherwise they are treated as merged and cleared, so FullMessage does not repeat them. A
		/// null or empty array also clears the field.
		/// </summary>
		private void PersonalizeMessage(string[] complValues) {
			string message = brabevexMsg;
			if ((complValues != null)&&(complValues.Length > 0)) {
				string msgTmp = BrabevexMessageManager.PersonalizeMessage(message, complValues);
				if (msgTmp.Equals(message)) {
                    brabevexMsg                = message;
                    brabevexMsgComplValues     = complValues;
				}
				else {
                    brabevexMsg                = msgTmp;
                    brabevexMsgComplValues     = null;
				}
			}
			else {
                brabevexMsg                = message;
                brabevexMsgComplValues     = null;
			}
		}

        /// <summary>
        /// For example, "Save failed" with unmerged values {"x","y"} gives "Save failed - x; y".
        /// With no values it gives the bare message.
        /// </summary>
        public string FullMessage {
            get {
                string complMsg = MessageCompl;
                if (complMsg.Length > 0) {
                    return brabevexMsg + " - " + MessageCompl;
                }
                else {
                    return brabevexMsg;
                }
            }
        }

        public bool IsWarning {
            get {
                return false;
            }
        }


		public BrabevexException(string message) : base(message) {
            brabevexMsg = message;
        }
		

		public BrabevexException(string message, System.Exception innerExc) : base(message, innerExc) {
            brabevexMsg = message;
        }
		

		public BrabevexException(BrabevexThreadContext thread) : this(thread, null) {
		}

		/// <summary>
		/// thread and thread.Exception must not be null. The new instance is stored back as
		/// SException, and FullDescription becomes both the base message and Message.
		/// </summary>
		public BrabevexException(BrabevexThreadContext thread, System.Exception innerExc) : base(thread.Exception.FullDescription, innerExc) {
			thread.Exception.SException = this;
            brabevexMsg = thread.Exception.FullDescription;
		}


		/// <summary>
		/// Written out as ExcId and turned back into a type by GetObject, so each subclass's value
		/// must match a case there.
		/// </summary>
		public virtual short Id {
			get { return 1000; }
		}


		public virtual bool MustRegisterTrace {
			get { return false; }
		}


		/// <summary>
		/// A null row or a DBNull ExcId (-1) gives null. An unconvertible ExcId (0), 9000 and
		/// unknown ids give a plain Exception, and 8000 gives an ApplicationException. Only the
		/// message text is restored, not the inner exception, key or complement values.
		/// </summary>
		public static System.Exception GetObject(DataRow excRow) {
			
			if (excRow == null) return null;

			switch (GetId(excRow)) {
				case -1: return null;
				case 0:
				case 9000: return new System.Exception(BrabevexException.GetMessage(excRow));
				case 1000: return new BrabevexException(BrabevexException.GetMessage(excRow));
				case 1001: return new BrabevexPermissionException(BrabevexException.GetMessage(excRow));
				case 1002: return new BrabevexModelingException(BrabevexException.GetMessage(excRow));
				case 1003: return new BrabevexNavigationException(BrabevexException.GetMessage(excRow));
				case 1004: return new BrabevexStructException(BrabevexException.GetMessage(excRow));
				case 1005: return new BrabevexConstraintException(BrabevexException.GetMessage(excRow));
				case 1006: return new Brabevex.Reflection.BrabevexLoadException(BrabevexException.GetMessage(excRow));
				case 1007: return new Brabevex.Primitive.BrabevexInvalidFormatException(BrabevexException.GetMessage(excRow));
				case 1008: return new BrabevexUserException(BrabevexException.GetMessage(excRow));
				case 1999: return new BrabevexUnknownException(BrabevexException.GetMessage(excRow));
				case 2000: return new BrabevexApplicationException(BrabevexException.GetMessage(excRow));
				case 8000: return new ApplicationException(BrabevexException.GetMessage(excRow));
				default: return new System.Exception(BrabevexException.GetMessage(excRow));
			}
		}

		/// <summary>
		/// A non-empty ExcMessage wins. A DBNull ExcMessage converts to "" and falls through to
		/// Description combined with DescCompl.
		/// </summary>
		public static string GetMessage(DataRow excRow) {
			
			if (excRow == null) return "";

			string message = Convert.ToString(excRow["ExcMessage"]);
			if (message.Length > 0) {
				return message;
			}
			else {
				return Brabevex.Exception.BrabevexExceptionInfo.GetFullDescription(Convert.ToString(excRow["Description"]), Convert.ToString(excRow["DescCompl"]));
			}
		}


		/// <summary>
		/// BrabevexException derives from ApplicationException, so it must be tested first, or
		/// every Brabevex exception would get 8000.
		/// </summary>
		public static short GetId(System.Exception e) {
			if      (e is BrabevexException)           return ((BrabevexException)e).Id;
			else if (e is ApplicationException)     return 8000;
			else                                    return 9000;
		}

		/// <summary>
		/// Returns -1 when there is no value, 0 when conversion fails (for example non-numeric text
		/// or a number outside the short range), and the stored Id otherwise.
		/// </summary>
		public static short GetId(DataRow excRow) {

			if (excRow == null) return -1;
			try {
				if (excRow["ExcId"] == System.DBNull.Value) return -1;
				return Convert.ToInt16(excRow["ExcId"]);
			}
			catch {
				return 0;
			}
		}


	}



	/// <summary>
	/// Also takes a thread context, which is forwarded to the base constructor that links this
	/// instance back to the thread's exception info.
	/// </summary>
	public class BrabevexNavigationException : BrabevexException {	
	
		public BrabevexNavigationException(string message) : base(message) {
		}

		public BrabevexNavigationException(string message, System.Exception innerExc) : base(message, innerExc) {
		}

		public BrabevexNavigationException(BrabevexThreadContext thread) : this(thread, null) {
		}

		public BrabevexNavigationException(BrabevexThreadContext thread, System.Exception innerExc) : base(thread, innerExc) {
		}

		public override short Id {
			get { return 1003; }
		}
	}


	public class BrabevexPermissionException : BrabevexException {

		public BrabevexPermissionException(string message) : base(message) {
		}

		public override short Id {
			get { return 1001; }
		}
	}


	public class BrabevexModelingException : BrabevexException {

		public BrabevexModelingException(string message) : base(message) {
		}

		public override short Id {
			get { return 1002; }
		}
	}


	public class BrabevexStructException : BrabevexException {

		public BrabevexStructException(string message) : base(message) {
		}

		public override short Id {
			get { return 1004; }
		}
	}


	public class BrabevexConstraintException : BrabevexException {

		public BrabevexConstraintException(string message) : base(message) {
		}

		public override short Id {
			get { return 1005; }
		}
	}


	public class BrabevexUserException : BrabevexException {

		public BrabevexUserException(string message) : base(message) {
		}

		public override short Id {
			get { return 1008; }
		}
	}


	/// <summary>
	/// Thrown by BrabevexMessageManager.HasException with the full message of the first exception
	/// found in a message list.
	/// </summary>
	public class BrabevexAlertException : BrabevexException {

		/// <summary>
		/// Does not override Id, so it reports 1000, and GetObject rebuilds it as a plain
		/// BrabevexException.
		/// </summary>
		public BrabevexAlertException(string message) : base(message) {
		}
	}
}
