namespace Brabevex.Primitive
{
	/// <summary>
	/// Type of a property, stored as Int16 in the EType column of a BrabevexSessionFilter.
	/// </summary>
	public enum BRABEVEX_PROPERTY_ETYPE
	{
	}
}
