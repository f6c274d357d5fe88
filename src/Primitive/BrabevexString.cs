using System;

using Brabevex.Collections;
using Brabevex.Context;

namespace Brabevex.Primitive
{
	/// <summary>
    /// Enter descriptions in Object Properties under Documentation Object Properties must have complement:
    ///		(canBlank: "true"
    ///			allowAccentuation(
    ///				"0=n"
    ///				"1=S"
    ///			)
    ///			allowSpace(
    ///				"0=n"
    ///				"1=S"
    ///			)
    ///			length (
    ///				[zonaMinMax]
    ///			)
    ///		)
    /// </summary>
	public class BrabevexString : BrabevexValueType
	{
		/// <summary>
		/// Delimitador padrão para separar delimitadores de strings
		/// </summary>
		private static string brabevexSqlDelimiter = "'";

		/// <summary>
		/// Retorna o delimitador padrao para separar string (')
		/// </summary>
		/// 	
		public static string QUOTES
		{ 
		    get { return "'";}
		}

		/// <summary>
		/// Retorna o delimitador padrao duplo para separar string (")
		/// </summary>
		public static string DBL_QUOTES
		{ 
		    get { return new string(System.Convert.ToChar (0x22), 1); }
		}


		/// <summary>
		/// Constante string de fim de linha
		/// </summary>
		public static string END_LINE
		{ 
		    get { return new string(System.Convert.ToChar (0x0D), 1) + new string(System.Convert.ToChar (0x0A), 1); }
		}

		/// <summary>
		/// Separador padrao da lista
		/// </summary>
		public readonly static string BRABEVEX_LIST_SEP = System.Convert.ToChar (0xFF).ToString();

		/// <summary>
		/// Separador padrao da lista
		/// </summary>
		public static string LIST_SEP
		{ 
			get
			{
				return BRABEVEX_LIST_SEP;
			}
		}

		/// <summary>
		/// Defini palavra para o separador de coluna no Retorno
		/// de uma coluna do tipo "string"
		/// </summary>
		public static string SqlDelimiter
		{
			set{ brabevexSqlDelimiter = value;}
			get{ return brabevexSqlDelimiter;}
		}
		
		/// <summary>
		/// Construtor da classe BrabevexString
		/// </summary>
		/// <param name="compl"></param>
		/// <param name="thread"></param>
		public BrabevexString(string compl, BrabevexThreadContext thread) : this (compl, true, thread)
		{
		}

		/// <summary>
		/// Construtor da classe BrabevexString
		/// </summary>
		public BrabevexString (string compl, bool prepareUse, BrabevexThreadContext thread) : base(compl, false, thread)
		{
			// The base constructor is called with prepareUse false, so only this constructor
			// prepares, and it always uses MUST_BE_FILLED.
			if (prepareUse)
			{
				Prepare(compl, COMPL_TYPE.MUST_BE_FILLED);
			}
		}

		/// <summary>
		/// Prepara o valor do construtor dando o complemento
		/// </summary>
		protected new void Prepare(string compl, BrabevexValueType.COMPL_TYPE complType)
		{
			// Chama o metodo da classe para  preparar.
			base.Prepare(compl, COMPL_TYPE.MUST_BE_FILLED);
		}

		/// <summary>
		/// Diz se existe a chave primaria passando o valor como objeto Object
		/// </summary>
		/// <param name="keyValue">Chave Primaria</param>
		/// <returns>Verdadeiro se existir a chave, falso em caso contrario</returns>
		public override bool Exists(Object keyValue)
		{
			try
			{
				// GENERIC accepts any character class. Only the accent, space and length rules
				// from the complement can reject the value.
				ValidateChrStream(keyValue, BRABEVEX_STREAM_TYPE.GENERIC);
			}
			catch
			{
				return false;
			}
			brabevexObj = Convert.ToString(keyValue);
			return true;
		}

		/// <summary>
		/// Converte null para algo vazio
		/// </summary>
		/// 
		/// <param name="vl">Valor que quer fazer a validação</param>
		/// 
		/// <returns>Retorna vazio se a string for null</returns>
		public static string NullToStr(object vl)
		{
			if (vl == null)
				return "";
			else
				return Convert.ToString(vl);
		}

		/// <summary>
		/// Converter vazio para null
		/// </summary>
		/// <param name="vl">Valor que quer fazer a validação</param>
		/// <returns>Retorna null se a string tiver vazia ou o proprio valor da string</returns>
		public static object BlanckToNull(string vl)
		{
			// Throws on null because only an empty string is mapped to null.
			if (vl.Length == 0)
				return null;
			else
				return vl;
		}

		/// <summary>
		/// Pega tamanho de uma determinada string
		/// </summary>
		/// <param name="vl">Valor para qual deseja saber o tamano</param>
		/// <returns>Inteiro que contem o tamanho da string passada</returns>
		public static int Len(string vl)
		{
			if (vl == null)
				return 0;
			else
				return vl.Length;
		}

		/// <summary>
		/// Pega um "pedaço" de string a partir de um ponto(startIndex) e pega o tamanho de(lenght)
		/// </summary>
		/// <param name="vl">Valor que deseja pegar o pedaço de rela</param>
		/// <param name="startIndex">Onde vai começar a string</param>
		/// <param name="length">Qual é o tamanho da string que deseja pegar</param>
		/// <returns>O pedaço de string a partir de um ponto(startIndex) e pelo tamanho de(lenght) como string</returns>
		public static string Mid(string vl, int startIndex, int length)
		{	
			// Throws on a null vl. Unlike VB Mid, startIndex is zero-based.
			int l = vl.Length;
			if (l == 0)
				return "";

			// When startIndex equals the length, this check passes and Substring returns "". A
			// negative startIndex throws.
			if (startIndex > l)
				return "";

			// The length is clamped, for example Mid("abcdef", 4, 10) gives "ef".
			if (startIndex+length >= l)
				length = l-startIndex;

			return vl.Substring(startIndex, length);
		}

		/// <summary>
		/// Verifica se existe um texto em outro(Case Sensitive)
		/// </summary>
		/// <param name="startIndex">A partir de onde vai verificar</param>
		/// <param name="str">String de origem</param>
		/// <param name="subStr">String que deseja verificar</param>
		/// <returns>-1 se não for encontrada a string, senão a posição encontrada.</returns>
		public static int InStr(int startIndex, string str, string subStr)
		{
			// Parameters are entered in a mixed up order to 
			// indicate that it mimics the old VB language.

			if (Len(str) == 0)
				return -1;

			// A startIndex equal to the length passes this check and IndexOf returns -1 there. A
			// null subStr throws.
			if (startIndex > str.Length)
				return -1;

			// The search is culture-sensitive ordinal-less matching under the current culture,
			// unlike a plain ordinal search.
			return str.IndexOf(subStr, startIndex);
		}

		/// <summary>
		/// Extrai uma string de outra string a partir de um "posição" estipulado e um  "caracter de separacao" e 
		/// pega a "posição inicio"
		/// </summary>
		/// <param name="vl">String de origem</param>
		/// <param name="pos">String posição onde se inicia a extração</param>
		/// <param name="separator">Caracter de separacao</param>
		/// <returns>String extraida</returns>
		public static string ExtractStr(string vl, int pos, string separator)
		{
			int initial = 0;	
			return ExtractStr(vl, pos, separator, ref initial);
		}

		/// <summary>
		/// Extrai uma string de outra string a partir de um "posição" estipulado e um  "caracter de separacao" e 
		/// pega a "posição inicio"
		/// </summary>
		/// <param name="vl">String de origem</param>
		/// <param name="pos">String posição onde se inicia a extração</param>
		/// <param name="separator">Caracter de separacao</param>
		/// <param name="initial">Posição inicial</param>
		/// <returns>String extraida</returns>
		public static string ExtractStr(string vl, int pos, string separator, ref int initial)
		{
			int i;
			string vlret = "";
			// initial reports the start offset of the returned field, or -1 when none is found.
			initial = -1;
			// pos counts fields from 1. For example, ExtractStr("a;b;c", 2, ";") returns "b".
			i = 1;

			if (vl == null)
				return "";

			int len = Len(vl);
			int sepLen = Len(separator);
			bool ok = true;
			bool okFound = false;
			int lastStart;
			int sepStart;
			
			lastStart = 0;
			sepStart = vl.IndexOf(separator);

			while ((sepStart > -1) && ok)
			{
				if ((sepStart - lastStart) <= 0)
				    vlret = "";				
				else
				    vlret = vl.Substring(lastStart, sepStart - lastStart);
				okFound = true;

				// Stops at the pos-th separator and keeps the text before it.
				if (i >= pos)
				{
					ok = false;					
					initial = lastStart;
				}
				else
				{
					++i;
					vlret = "";
				    lastStart = sepStart + sepLen;
					initial = lastStart;

					if (lastStart < len)	// Final da busca. separador pode estar em final de campo, 
											// neste caso não haveria como achar a proxima instância do atual separador.
					{
						sepStart = vl.IndexOf(separator, lastStart);
						// The requested field is the last one, with no trailing separator, so it
						// runs to the end of the string.
						if ((sepStart < 0) && ok && (i >= pos))
						{
							if ((len - lastStart) <= 0)
								vlret = "";				
							else
								vlret = vl.Substring(lastStart, len - lastStart);
						}
					}
					else
					{
						// A separator at the very end means the requested field is empty.
						ok = false;			// Por este schift ter sido feito e este ser o final da string,
						vlret = "";			// vlret já deve conter String.Empty.
						initial = lastStart;
						break;
					}
				}
			} // Fim da leitura da string atual.					

			if (okFound && (i >= pos))
				return vlret;	// Substring atual é a que desejas-e-te extrair como valor do método. Retorna.
			
			// With no separator found, field 1 is the whole string. Any later field is "".
			if ((pos == 1))
			{
				// Se pediu o primeiro campo da string, retorna seu valor.
				initial = 0;
			    return vl;
			}
			else
			{
			    initial = -1;
				// Se não achar nada, retorna String.Empty.
			    return "";
			}
		}

		/// <summary>
		/// Pegar a primeira letra Maiuscula e demas minusculas
		/// </summary>
		/// <param name="vl">String de origem</param>
		/// <returns>String formatada</returns>
		public static string UCaseLCase(string vl)
		{
			int startSearch;		// Onde se inicia o procura do campo(strings)
			bool okFound;				// Diz se existe a string procurada

			string tStr;	// Retorna string de acordo com a formatação "Upper/Lower case"

			// Formata primeiro caracter do texto de saida com maiuscula e o resto tudo em minuscula..
			tStr = Mid(vl, 0, 1).ToUpper() + Mid(vl, 1, Len(vl)).ToLower();

			okFound = true;
			startSearch = 0;
			while(okFound)
			{
				// The search starts at startSearch+1, past the first letter. The letter after each
				// space is uppercased. For example, "o rei" gives "O Rei".
				startSearch = InStr(startSearch+1, tStr, " ");
				if (startSearch > 0)
				{
					tStr = Mid(tStr, 0, startSearch+1) + Mid(tStr, startSearch+1, 1).ToUpper() + Mid(tStr, startSearch+2, tStr.Length);
				}
				else
				{
					okFound = false;
				}
			}
			return tStr;
		}

		/// <summary>
		/// Completa a string com caracteres espécificos ou brancos passando o tamanho que deve ter a string
		/// </summary>
		/// <param name="expression">String para completar</param>
		/// <param name="totalWidth">Tamanho que deve ter a string no fim</param>
		/// <returns>String completa</returns>
		public static string FillStr(string expression, int totalWidth)
		{
			return FillStr(expression, totalWidth, ' ', false);
		}

		/// <summary>
		/// Completa a string com caracteres espécificos escolhido e  alinha a direita ou esquerda passando o tamanho que deve ter a string
		/// </summary>
		/// <param name="expression">String para completar</param>
		/// <param name="totalWidth">Tamanho que deve ter a string no fim</param>
		/// <param name="paddingChar">Caracter que deseja que preencha os brancos</param>
		/// <param name="alignRight">Alinha a customização para esquerda ou direita</param>
		/// <returns>String completa</returns>
		public static string FillStr(string expression, int totalWidth, char paddingChar, bool alignRight)
		{
			int len;
			len = Len(expression);
			if (len != totalWidth)
			{
				// A longer string is truncated. alignRight keeps the rightmost characters, for
				// example FillStr("abcdef", 3, ' ', true) gives "def".
				if (len > totalWidth)
				{
					// Trunca str devido ser maior que o tamanho que deve ter.
					
					if (alignRight)
					{
						expression = Mid(expression, len - totalWidth, totalWidth);
					}
					else
					{
						expression = Mid(expression, 0, totalWidth);
					}
				}
				else
				{
					// Completa com pad o tamanho que falta.
					
					if (alignRight)
					{
						expression = new string(paddingChar, totalWidth - len) + expression;
					}
					else
					{
	                	expression = expression + new string(paddingChar, totalWidth - len);
					}
				}
			}
			return expression;
		}

		/// <summary>
		/// Transforma o string no delimitador do SQL
		/// </summary>
		/// <param name="vl">string que deseja transformar</param>
		/// <returns>string "transformado" no delimitador do SQL</returns>
		public static string FormatSql(string vl)
		{
			// Doubling the delimiter escapes it inside the literal, so O'Neil becomes 'O''Neil'. A
			// null vl gives just the two delimiters.
			if ((vl != null) && (brabevexSqlDelimiter != null) && (brabevexSqlDelimiter.Length > 0))
				vl = vl.Replace(brabevexSqlDelimiter, brabevexSqlDelimiter + brabevexSqlDelimiter);
			return brabevexSqlDelimiter + vl + brabevexSqlDelimiter;
		}

		/// <summary>
		/// Converte um array de strings numa colecao delimitado pelo o caracteres brabevex separador(é0xff)
		/// </summary>
		/// <param name="array">array de strings</param>
		/// <returns>Retorna uma colecao( tipo string) delimitada pelo caracter delimitado o brabevex separador</returns>
		public static string ConvertArrayToString(string[] array)
		{
			// Elements that contain LIST_SEP cannot be split back apart. A null array throws.
			string separator = LIST_SEP;
			string str = "";
			
			for (int Index = 0; Index < array.Length; Index++)
			{
				if (Index > 0)
				{
					str = str + separator;
				}
				str = str + array[Index];
			}
			return str;
		}

		/// <summary>
		/// Função de conversao de uma string para um array de string delimitada pelo brabevex separar(é\0xff)
		/// </summary>
		/// <param name="str">string de conversao</param>
		/// <returns>Retorna um array de string delimitada pelo o caracteres brabevex separador(é\0xff)</returns>
		public static string[] ConvertStringToArray(string str)
		{
			string separator = LIST_SEP;
			BrabevexHashTable hash;
			int PosInStr;
			object aux_str="";
			int i;
			int slPos = 0;
			int searchPos = 0;

			hash = new BrabevexHashTable(10);
			bool ok = true;
			PosInStr = 0;
			// An empty input gives an empty array, not one empty element.
			if (str.Length > 0)
			{
				while (ok)
				{
					slPos = str.IndexOf(separator, searchPos);
					if (slPos >= 0)
					{
						++PosInStr;
						i = 0;
						// ExtractStr rescans from the start for each field, so the work grows
						// quadratically with the number of fields.
						aux_str = BrabevexString.ExtractStr(str, PosInStr, separator, ref i);
						hash[PosInStr-1] = aux_str;
						searchPos = slPos + 1;
					}
					else
					    ok = false;
				}
				// The text after the last separator becomes the final element, whatever its length.
				aux_str = BrabevexString.Mid(str, searchPos, str.Length); 
				hash[PosInStr] = aux_str;
			}
			string[] result = new string[hash.Count];
			for (int Index = 0; Index < hash.Count; Index++)
			{
				result[Index] = Convert.ToString(hash[Index]);
			}
			return result;
		}

		/// <summary>
		/// Converte o string para um string simples *neste Convert remove todos 
		/// caracteres especiais preservando as figuras áritimeticas 
		/// </summary>
		/// <param name="sourceStr">Conversao</param>
		/// <returns>String simples</returns>
		public static string GetSimpleString(string sourceStr) 
		{
			if ((sourceStr == null) || (sourceStr.Length <= 0))
				return sourceStr;

			// Tirar acentos
			char[] original = sourceStr.ToCharArray();

			char cr;
			string vl;

			string rtr="";

			// Accented vowels map to their plain letters. Space, '-' and '/' become '_', and other
			// symbols are dropped.
			for (int i=0; i < original.Length; i++) {
			    cr = original[i];
	            switch (cr) {
	                    case 'ç': vl="c"; break;
	                    case 'Ç': vl="C"; break;
	                    case 'ã': vl="a"; break;
	                    case 'á': vl="a"; break;
	                    case 'à': vl="a"; break;
	                    case 'â': vl="a"; break;
	                    case 'Ã': vl="A"; break;
	                    case 'Á': vl="A"; break;
	                    case 'À': vl="A"; break;
	                    case 'Â': vl="A"; break;
	                    case 'é': vl="e"; break;
	                    case 'è': vl="e"; break;
	                    case 'ê': vl="e"; break;
	                    case 'É': vl="E"; break;
	                    case 'È': vl="E"; break;
	                    case 'Ê': vl="E"; break;
	                    case 'í': vl="i"; break;
	                    case 'ì': vl="i"; break;
	                    case 'î': vl="i"; break;
	                    case 'Í': vl="I"; break;
	                    case 'Ì': vl="I"; break;
	                    case 'Î': vl="I"; break;
	                    case 'õ': vl="o"; break;
	                    case 'ó': vl="o"; break;
	                    case 'ò': vl="o"; break;
	                    case 'ô': vl="o"; break;
	                    case 'Õ': vl="O"; break;
	                    case 'Ó': vl="O"; break;
	                    case 'Ò': vl="O"; break;
	                    case 'Ô': vl="O"; break;
	                    case 'ú': vl="u"; break;
	                    case 'ù': vl="u"; break;
	                    case 'û': vl="u"; break;
	                    case 'Ú': vl="U"; break;
	                    case 'Ù': vl="U"; break;
	                    case 'Û': vl="U"; break;
	                    case '-': vl="_"; break;
	                    case '/': vl="_"; break;
	                    case '_': vl="_"; break;
						case ' ': vl="_"; break;
						case '(':
							// A parenthesis at the start of the text or next to a space is
							// dropped. Otherwise it becomes '_', so "a(b)c" gives "a_b_c".
							if (i == 0)
								vl = "";
							else if ((i > 0) && original[i-1] == ' ')
								vl = "";
							else
								vl="_";
							break;
						case ')':
							if (i == original.Length - 1)
								vl = "";
							else if (original[i+1] == ' ')
								vl = "";
							else
								vl="_";
							break;
	                    default:
							if (Char.IsLetterOrDigit(cr))
							{
	                       	    vl=cr.ToString();
							}
							else
							{
								vl = "";
							}
	                       	break;
				}
				rtr += vl;
			}
			return rtr;
		}


		/// <summary>
		/// Removendo Supersignos da nomenclatura do módulo.
		/// </summary>
		public static string RemoveSupersign(string sourceStr) 
		{
			// Tirar acentos

			if ((sourceStr == null) || (sourceStr.Length <= 0))
				return sourceStr;

			char[] original = sourceStr.ToCharArray();

			char cr;
			string vl;

			string rtr = "";

			for (int i=0; i < original.Length; i++) {
			    cr = original[i];
	            switch (cr) {
	                    case 'ç': vl="c"; break;
	                    case 'Ç': vl="C"; break;
	                    case 'ã': vl="a"; break;
	                    case 'á': vl="a"; break;
	                    case 'à': vl="a"; break;
	                    case 'â': vl="a"; break;
	                    case 'Ã': vl="A"; break;
	                    case 'Á': vl="A"; break;
	                    case 'À': vl="A"; break;
	                    case 'Â': vl="A"; break;
	                    case 'é': vl="e"; break;
	                    case 'è': vl="e"; break;
	                    case 'ê': vl="e"; break;
	                    case 'É': vl="E"; break;
	                    case 'È': vl="E"; break;
	                    case 'Ê': vl="E"; break;
	                    case 'í': vl="i"; break;
	                    case 'ì': vl="i"; break;
	                    case 'î': vl="i"; break;
	                    case 'Í': vl="I"; break;
	                    case 'Ì': vl="I"; break;
	                    case 'Î': vl="I"; break;
	                    case 'õ': vl="o"; break;
	                    case 'ó': vl="o"; break;
	                    case 'ò': vl="o"; break;
	                    case 'ô': vl="o"; break;
	                    case 'Õ': vl="O"; break;
	                    case 'Ó': vl="O"; break;
	                    case 'Ò': vl="O"; break;
	                    case 'Ô': vl="O"; break;
	                    case 'ú': vl="u"; break;
	                    case 'ù': vl="u"; break;
	                    case 'û': vl="u"; break;
	                    case 'Ú': vl="U"; break;
	                    case 'Ù': vl="U"; break;
	                    case 'Û': vl="U"; break;
						// The ordinal indicators are dropped. Unlike GetSimpleString, every other
						// character is kept as it is.
						case 'ª': vl=""; break;
						case 'º': vl=""; break;
	                    default:
	                       	vl=cr.ToString();
	                       	break;
				}
				rtr += vl;
			}
			return rtr;
		}

		/// <summary>
		/// Pega todos os numeros que existe dentro da string
		/// </summary>
		/// <param name="vl">string passada para pegar os numeros</param>
		/// <returns>string que contem apenas numeros</returns>
		public static string GetNumber(string vl) 
		{
			int l;
			string vln;

			vln="";

			if (vl == null)
				vl = "";
			l = vl.Length;

			for (int i=0; i < l; ++i)
			{
				// Char.IsDigit also accepts Unicode decimal digits from other scripts.
				if(Char.IsDigit(vl, i))
					vln+=vl[i];
			}
			return vln;
		}

		/// <summary>
		/// Número de ocorrência de uma substring dentro de outra
		/// passada como parametro.
		/// </summary>
		/// <param name="str">Campo que deseja procurar ocorrência</param>
		/// <param name="subStr">Campo que deseja procurar as ocorrências</param>
		/// <returns>número de ocorrência da sub-string dentro da string.</returns>
		public static int OccursInStr(string subStr, string str) 
		{	
			int occurs = 0;
			int startIndex = 0;
			if (str.Length > 0)
			{
				int p;
				bool ok = true;
				while (ok)
				{
					p = str.IndexOf(subStr, startIndex);
					if (p <= -1)
					{
						ok = false;
					}
					else
					{
						// Incrementa o contador de ocorrências.
						startIndex = p + 1;
						++occurs;
					}
				}
			}
			return occurs;
		}
	}
}
