using System;
using Brabevex.Context;
namespace Brabevex.Primitive
{	
	public class BrabevexDateTime:BrabevexFullDate
	{		
		#region  Atributos

//*#+ BrabevexGlobalNamespace:SetCustomizableCSharpNameSpace(Tulle.Primitive)+#ENDC#==
		public enum BRABEVEX_HOUR_TYPE
		{
			FIRST = 0,
			COMPLETE = 1,
			LAST = 9
		}

		/// <summary>
		/// These settings are static, so changing them affects every caller in the process.
		/// </summary>
		static private string brabevexSqlFormat = "yyyy-MM-dd";
		static private string brabevexSqlDelimiter = "'";
		
		static public string SqlFormat
		{
			get { return brabevexSqlFormat; }
			set { brabevexSqlFormat = value; }
		}

		static public string SqlDelimiter
		{
			get { return brabevexSqlDelimiter; }
			set { brabevexSqlDelimiter = value; }
		}
		#endregion 
//*#+ BrabevexGlobalNamespace:BeginSourcePiece(Constructor)+#ENDC#

		public BrabevexDateTime(BrabevexThreadContext thread):this("",true,thread)
		{
		}

		public BrabevexDateTime(string compl,bool prepareUse,BrabevexThreadContext thread):base(compl,false,thread)
		{
			if(prepareUse)
				Prepare(compl,COMPL_TYPE.MUST_BE_NULL);
		}

//*#+ BrabevexGlobalNamespace:AddSourcePiece(Methods)+#ENDC#
		
		protected void Prepare(string compl,COMPL_TYPE complType)
		{
			// Preparation is left entirely to BrabevexFullDate.
			base.Prepare(compl,complType);
		}

//*#+ BrabevexGlobalNamespace:AddSourcePiece(ExistsBody)+#ENDC#
		public override bool Exists(object keyValue)
		{						
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('TRYSTART_S','18','EXCEPTION_18')+#ENDC#
			try
			{
				string vResult = keyValue.ToString();
				string[] vArrDate = vResult.Split(' ');
				string vDate = vArrDate[0];
				// Only an all-digit date is reshaped with the current short date pattern; other
				// text goes straight to Convert.ToDateTime.
				if(vDate == BrabevexString.GetNumber(vDate))
				{
					string formatValue = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern.ToUpper();
					// Runs of D or M in the pattern become "00", so with the dd/MM/yyyy pattern
					// "25122023" becomes "25/12/2023".
					formatValue = formatValue.Replace(new String('D', BrabevexString.OccursInStr("D",formatValue)),"00"); //Trocando o Dia de Qualquer tamanho para DD
					formatValue = formatValue.Replace(new String('M', BrabevexString.OccursInStr("M",formatValue)),"00"); //Trocando o Mes de Qualquer tamanho para MM

					// Six digits or fewer are read as a two-digit year and longer input as four,
					// e.g. "251223" becomes "25/12/23" under dd/MM/yyyy.
					if (vDate.Length<=6)
					{
						vDate = vDate.PadLeft(6, '0');
						formatValue = formatValue.Replace(new String('Y', BrabevexString.OccursInStr("Y",formatValue)),"00"); //Trocando o Ano de Qualquer tamanho para YY;
					}
					else
					{
						vDate = vDate.PadLeft(8, '0');
						formatValue = formatValue.Replace(new String('Y', BrabevexString.OccursInStr("Y", formatValue)), "0000"); //Trocando o Ano de Qualquer tamanho para YYYY;
					}

					vDate = Convert.ToInt64(vDate).ToString(formatValue);
				}
					
				//>>>>>HORA
				string vHour = "";
				if (vArrDate.Length>1)
				{
					vHour=BrabevexString.GetNumber(vArrDate[1]);
					// Five or more digits of time are read as hh:mm:ss, so "143005" gives
					// "14:30:05"; shorter input is read as hh:mm.
					if(vHour.Length>=5)
						vHour = Convert.ToInt32(vHour).ToString("00:00:00");
					else
						vHour = Convert.ToInt32(vHour).ToString("00:00");
					// An AM/PM designator after the time, as in "2:30:05 PM", is kept.
					if (vArrDate.Length>2)
						vHour = vHour+" "+vArrDate[2];
				}
				brabevexObj = Convert.ToDateTime(vDate+" "+vHour);
				// Dates before 1754-01-01 are rejected with error 39, except the NULL_DATE marker.
				if( (DateTime)brabevexObj < new DateTime(1754,1,1) && (DateTime)brabevexObj != BrabevexDate.NULL_DATE )
				{
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('RAISEEXCEPTION','39')+#ENDC#
					Thread.Exception.Raise("BrabevexGn",39);
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('RETURNFALSE','FALSE')+#ENDC#
					return false;
				}
			}
			catch(System.Exception exc)
			{
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('CATCH1FULL','ETYPE_DATETIME','18','RETURNFALSE','FALSE','12')+#ENDC#
				Thread.Exception.Raise("BrabevexGn",12,new BrabevexInvalidFormatException(exc.Message,exc));
				return false;
			}
			return true;
		}

		public override int Compare(object vl1, object vl2)
		{
			// Empty values compare as DateTime.MinValue, so they sort before any date.
			return DateTime.Compare(GetComparingDateTime(Convert.ToString(vl1)),GetComparingDateTime(Convert.ToString(vl2)) );
		}

		DateTime GetComparingDateTime(string vl)
		{
			if (vl == null || vl.Length == 0)
				return DateTime.MinValue;
			return Convert.ToDateTime(vl);
		}
		#region Métodos Estaticos

		/// <summary>
		/// Retorna a data nos formados YYYY-MM-DD HH24:MI:SS.
		/// </summary>
		/// <param name="vl">Data a ser formatada no formato YYYY-MM-DD HH24:MI:SS</param>
		/// <param name="hourType">Tipo de Hora, utilizado para modificar o valor da hora para o último ou Primeiro instante de um dia.</param>
		/// <returns></returns>
		static public string FormatSql(DateTime vl, BRABEVEX_HOUR_TYPE hourType)
		{
			return FormatSql(vl, hourType,brabevexSqlDelimiter);
		}

		static public string FormatSql(DateTime vl, BRABEVEX_HOUR_TYPE hourType, string delimiter)
		{
			string vFormattedValue;
			// Month and day are not padded here, so 5 March 2024 gives "2024-3-5".
			vFormattedValue = "" + vl.Year + "-" + vl.Month + "-" + vl.Day;
			switch(hourType)
			{
				case BRABEVEX_HOUR_TYPE.FIRST:
					vFormattedValue = vFormattedValue + " 00:00:00";
					break;
				case BRABEVEX_HOUR_TYPE.COMPLETE:
					// Only COMPLETE keeps the real time, with zero-padded fields.
					vFormattedValue = vl.ToString("yyyy-MM-dd HH:mm:ss");
					break;
				default:
					// LAST and any other value give the day's last second.
					vFormattedValue = vFormattedValue + " 23:59:59";
					break;
			}
			return (delimiter+vFormattedValue+delimiter);
		}


		/// <summary>
		/// Retorna a data nos formados YYYY-MM-DD HH24:MI:SS.
		/// </summary>
		/// <param name="vl">Data a ser formatada no formato YYYY-MM-DD HH24:MI:SS</param>
		/// <returns></returns>
		static public string FormatSqlComplete(DateTime vl)
		{
			return FormatSql(vl, BRABEVEX_HOUR_TYPE.COMPLETE);
		}

		/// <summary>
		/// Realiza a diferença entre duas datas, retornando a quantidade de dias.
		/// </summary>
		/// <param name="vl1">Data1</param>
		/// <param name="vl2">Data2</param>
		/// <returns>Diferença em dias entre as datas.</returns>
		static public int DaysDifference(DateTime vl1, DateTime vl2)
		{
			int intDays;
			// Positive when vl1 is later; only whole days count, so 36 hours gives 1.
			if (vl1.CompareTo(vl2) > 0)
				intDays = vl1.Subtract(vl2).Days;
			else
				intDays = -(vl2.Subtract(vl1).Days);

			return intDays;
		}

		/// <summary>
		/// Compara duas datas e retorna a diferença entre ambas em meses.
		/// </summary>
		/// <param name="date1">Data 1 para comparação.</param>
		/// <param name="date2">Data 2 para comparação.</param>
		/// <returns>Diferença em meses.</returns>
		static public long MonthDiff(DateTime date1, DateTime date2)
		{
			int day = date2.Day - date1.Day;
			int month = date2.Month - date1.Month;
			int year = date2.Year - date1.Year;
			// A month is not counted until its day-of-month is reached, e.g. 31 January to 28
			// February gives 0.
			if (day < 0)
				month--;
			if (month < 0)
			{
				// A month that drops below zero borrows from the year, e.g. 15 November 2023 to 20
				// February 2024 gives 3.
				month = 12 + month;
				year--;
			}
			month += 12 * year;
			return month;
		}

		#endregion


	}	

}
