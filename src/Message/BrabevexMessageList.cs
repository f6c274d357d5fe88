using System.Collections.Generic;

namespace Brabevex.Message
{
	/// <summary>
	/// Ordered message list; BrabevexMessageManager scans it in order for exceptions.
	/// </summary>
	public class BrabevexMessageList : List<IBrabevexMessage>
	{
		public BrabevexMessageList()
		{ 
		}
	}
}
