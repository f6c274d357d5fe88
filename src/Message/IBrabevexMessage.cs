namespace Brabevex.Message
{
	/// <summary>
	/// A message that can be collected in a BrabevexMessageList.
	/// </summary>
	public interface IBrabevexMessage
	{
		/// <summary>
		/// Message text with its complement.
		/// </summary>
		string FullMessage { get; }
	}
}
