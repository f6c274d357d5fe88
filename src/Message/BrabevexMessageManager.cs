using System;

namespace Brabevex.Message
{
	/// <summary>
	/// Static helpers to inspect, personalize and register messages.
	/// </summary>
	public class BrabevexMessageManager
	{
//*#+ BrabevexGlobalNamespace:SetCustomizableCSharpNameSpace(Tulle.Message)+#ENDC#==
		public static bool HasException(BrabevexMessageList messages, bool raiseException)
		{
			bool hasexc = false;
			if (messages != null)
			{
				// With raiseException true, the first BrabevexException found is thrown and the
				// rest are not examined.
				foreach(IBrabevexMessage message in messages)
				{
					if(message is BrabevexException)
					{
						hasexc = true;
						if(raiseException == true)
						{
							throw new BrabevexAlertException(message.FullMessage);
						}
					}
				}
			}
			return hasexc;
		}

		/// <summary>
		/// Single-value form, so only the "{0}" placeholder is replaced.
		/// </summary>
		public static string PersonalizeMessage(string message, string value)
		{
			return PersonalizeMessage(message, new string[] {value});
		}

		public static string PersonalizeMessage(string message, string[] values)
		{
			string msg = message;

			if (values != null)
			{
				for(int i=0; i<values.Length; i++)
				{
					// Placeholders are replaced in index order, and a null entry removes its
					// placeholder. Example: "Field {0} of {1}" with ["A","B"] gives "Field A of
					// B".
					msg = msg.Replace("{" + i +"}", values[i]);
				}
			}
			return msg;
		}

		///<summary>
		///Adds the exception to the message list, or throws it when no list is given.
		///</summary>
		///<param name="e">Exception to raise.</param>
		///<param name="messages">Result message</param>
		public static void RegisterMessage(BrabevexException e, BrabevexMessageList messages)
		{
			// When no list is given the exception is thrown at once rather than collected.
			if (messages == null)
				throw e;
			else
				messages.Add(e);
		}
	}
}
