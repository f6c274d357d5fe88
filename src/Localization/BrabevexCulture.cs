/*
 * Finds culture-specific files by falling back from a full culture name to shorter ones.
 * GetGenericCulture drops the last hyphen-separated part of a name. GetLocalizedFile tries
 * fileName.culture.extension for each shorter name in turn, then the plain file name, and returns
 * "" if none of them exists.
 */
using System.IO;

namespace Brabevex.Localization
{
	/// <summary>
	/// Description of Culture.
	/// </summary>
	public class BrabevexCulture
	{
		#region Culture methods
		public static string GetGenericCulture( string cultureId )
		{
			int i = 0;
			
			if ( cultureId.Length == 0 )
			{
				return "";
			}
			else
			{
				// The scan runs right to left and stops at the last hyphen; "zh-Hant-TW" gives
				// "zh-Hant".
				for ( int pos=cultureId.Length; pos > 0; pos-- )
				{
					if ( cultureId[pos-1] == '-' )
					{
						i = pos;
						break;
					}
				}
				
				if ( i > 0 )
				{
					// i is the position just after the hyphen, so stepping back excludes the
					// hyphen: "pt-BR" gives i 3, then 2, then "pt". With no hyphen i stays 0 and
					// the result is "", as with "pt".
					i--;
				}
					
				return cultureId.Substring( 0, i );
			}
			
		}
		public static string GetLocalizedFile( string fileName, string filePath, string fullCulture, string extension )
		{
			bool fileFound = false;
			string cultureId;
			string retPath = "";
			cultureId = fullCulture;

			while ( !fileFound && cultureId.Length > 0 )
			{
				// filePath is joined with no separator added. For "msgs", "pt-BR" and "xml" the
				// tries are msgs.pt-BR.xml, then msgs.pt.xml, then msgs.xml.
				retPath = filePath + fileName + "." + cultureId + "." + extension;
					
				if ( File.Exists( retPath ) )
				{
					fileFound = true;
				}
				else
				{
					cultureId = BrabevexCulture.GetGenericCulture( cultureId );   
				}
			}				
			
			if ( !fileFound )
			{
				retPath = filePath + fileName + "." + extension;
					
				if ( File.Exists( retPath ) )
				{
					fileFound = true;
				}
			}
			
			if ( fileFound )
			{
				return retPath;
			}
			else
			{
				return "";
			}
		}
		#endregion
	}
}
