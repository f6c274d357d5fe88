using System;
using System.Xml;
using System.Collections;
using System.Threading;

using Brabevex.Primitive;
using Brabevex.Primitive.Parser;
using Brabevex.Reflection;
using Brabevex.Context;

// Portugues - Projeto Brabevex - Servicos básicos

namespace Brabevex
{
	/// <summary>
	/// Base para os tipos complexos que exij tratamento de dependências e tear-down
	/// </summary>
	public class BrabevexObject : IDisposable
	{
		// Contexto de thread.
		private BrabevexThreadContext brabevexThread = null;
		
		///<summary>
		///Pododer de lixo Brabevex Object
		///</summary>
		/// 
		protected bool brabevexDisposed = false;
		
		/// <summary>
		/// Construtor da classe <see cref="Brabevex.BrabevexObject" />.
		/// </summary>
		public BrabevexObject (BrabevexThreadContext thread)
		{
			 brabevexThread = thread;
		}

		/// <summary>
		/// Efetua o tear-down do objeto, destruindo suas dependências antes de sua destruição.
		/// </summary>
		public virtual void Dispose()
		{
			// Clears the context reference and marks the object disposed. Subclasses that override
			// Dispose should call this base so the finalizer is suppressed.
			brabevexThread = null;
			brabevexDisposed = true;
			// Without this call the finalizer would run Dispose a second time after an explicit
			// Dispose.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Destrutor - invoca Dispose().
		/// </summary>
		~BrabevexObject ()
		{
			// Runs only when Dispose was never called, because Dispose suppresses finalization. An
			// override of Dispose therefore also runs on the finalizer thread.
			Dispose ();
		}
		/// <summary>
		/// Retorna o contexto de thread.
		/// </summary>
		public BrabevexThreadContext Thread
		{
			get
			{
				return this.brabevexThread;
			}
		}

		/// <summary>
		/// Diz se o Objeto é Destruido
		/// </summary>
		/// <returns>Se o Objeto foi destruido</returns>
		public bool BrabevexDisposed
		{
			get { return this.brabevexDisposed;}
		}

		/// <summary>
		/// Retorna skey que delimita uma seqüencia de chars que serão tomados
		/// como específica de um Tipo (conhecedor) dentro de um dado geral.
		/// </summary>
		public static char BRABEVEX_MEMBER_DELIMITER
		{
			get
			{
				// esta constante deve ser usada em todos os pontos onde for checado se
				// deve ser tratado um ponto (.) como delimitador de manipulação de
				// membros. NÃO DEVE MAIS SER FIXO '.' NO CÓDIGO (neste caso será como
				// se estivesse no meio da string, errado).
				return '.';
			}
		}
	}
}


namespace Brabevex.Primitive
{
	/// <summary>
	/// Base para declarar tipos simples como: Number, Date, Time, etc.
	/// </summary>
	public class BrabevexValueType : BrabevexObject, IBrabevexSintaticProvider
    {
		/// <summary>
		/// Expressão de complemento representada por valueCompl.
		/// Ver exemplos desde do comentário de classe.
		/// </summary>
		protected string brabevexCompl;

		/// <summary>
		/// Dados extraidos da expressao de complemento brabevexCompl.
		/// </summary>
		internal BrabevexCompl brabevexComplStruct;

		/// <summary>
		/// Estrutura que visualiza o parser de complemento, com métodos de avalição de strings de formatação.
		/// </summary>
		internal BrabevexComplParser brabevexComplParserObj = new BrabevexComplParser();

		/// <summary>
		/// Tipo que específica o tratamento da instanciação da classe.
		/// </summary>
		public enum COMPL_TYPE
		{
			/// <summary>
			/// Qualquer tipo de complemento é válido.
			/// </summary>
			ANY,
			
			/// <summary>
			/// Complemento não pode ser vazio.
			/// </summary>
			MUST_BE_FILLED,

			/// <summary>
			/// Complemento deve ser vazio.
			/// </summary>
			MUST_BE_NULL
		};

		/// <summary>
		/// Tipo de objeto ao qual se destina o complemento.
		/// </summary>
		protected enum BRABEVEX_NUMBER_TYPE
		{
			/// <summary>
			/// Número naquisitado, deve ser formado pelos dígitos '0..9'.
			/// </summary>
			NATURAL = 4,

			/// <summary>
			/// Número naquisitado, deve ser formado pelos dígitos '0..9'.
			/// </summary>
			NATURAL_ZERO = 3,

			/// <summary>
			/// Número naquisitado, é formado tanto pelos dígitos '0..9' quanto
			/// '-' ou '+' como sinal.
			/// </summary>
			INTEGER = 2,

			/// <summary>
			/// Número naquisitado, é formado tanto pelos dígitos '0..9' quanto
			/// '-' ou '+' como sinal, '.' como separador decimal.
			/// </summary>
			DECIMAL = 1,

			/// <summary>
			/// Número naquisitado, pois a complemento
			/// não foi tipada (genérica).
			/// </summary>
			GENERIC = 11
		};

		/// <summary>
		/// Tipo do caracteres admitidos em uma seqüencia.
		/// </summary>
		protected enum BRABEVEX_STREAM_TYPE
		{
			/// <summary>
			/// Não naquisita validação dos caracteres da seqüencia.
			/// </summary>
			GENERIC = 1,
			
			/// <summary>
			/// Seqüencia de chars formada apenas por letras e símbolos.
			/// </summary>
			ALPHA = 2,

			/// <summary>
			/// Seqüencia de chars formada apenas por digitos.
			/// </summary>
			NUMBER = 3,

			/// <summary>
			/// Seqüencia de chars formada apenas por letras, digitos e símbolos.
			/// </summary>
			ALPHANUM = 4
		};

		/// <summary>
		/// Established Brabevex object
		/// </summary>
		protected object brabevexObj;

		/// <summary>
		/// Construtor da classe <see cref="Brabevex.Primitive.BrabevexValueType" />.
		/// </summary>
		public BrabevexValueType (string compl, bool prepareUse, BrabevexThreadContext thread) : base (thread)
		{
			// When prepareUse is false, brabevexCompl stays null and the parsed complement is not
			// built. The derived class must call Prepare before any validation.
			if (prepareUse) {
				this.brabevexCompl = compl;
			}
			this.brabevexObj = null;
		}

		/// <summary>
		/// Prepara o valor do construtor dando o complemento
		/// </summary>
		protected void Prepare(string compl, BrabevexValueType.COMPL_TYPE complType)
		{
			// Validation comes before the assignment, so a rejected complement leaves the previous
			// brabevexCompl and parsed data in place. A null compl throws on Length for
			// MUST_BE_FILLED and MUST_BE_NULL.
			ValidateCompl(compl, complType);
			this.brabevexCompl = compl;
			this.brabevexObj = null;
			 
			// Parsing fills brabevexComplStruct. ValidateNumber, ValidateChrStream and
			// ValidateLength all read it, so Prepare must run before any of them.
			ExtractPar(brabevexCompl);
		}

		/// <summary>
		/// Valida o complemento recebido de acordo com o tipo de complemento exigido.
		/// </summary>
		/// <param name="compl">Complemento a validar</param>
		/// <param name="complType">Tipo de complemento exigido</param>
		protected void ValidateCompl(string compl, BrabevexValueType.COMPL_TYPE complType)
		{
			// ANY has no case, so any complement passes, including an empty one.
			switch (complType) {
				case COMPL_TYPE.MUST_BE_FILLED:
					if (compl.Length == 0) {
						// Error 27 is raised on the context before the throw, so catch handlers
						// can read the coded error from Thread.Exception.
						Thread.Exception.Raise ("BrabevexGn", 27);
						throw new BrabevexInvalidFormatException (Thread);
					}
					break;

				case COMPL_TYPE.MUST_BE_NULL:
					if (compl.Length > 0) {
						Thread.Exception.Raise ("BrabevexGn", 28);
						throw new BrabevexInvalidFormatException (Thread);
					}
					break;
			}
		}

		/// <summary>
		/// Propriedade que retorna o valor encapsulado.
		/// </summary>
		public object Vl
		{
			get { return this.brabevexObj; }
		}

		/// <summary>
		/// Chava em EString do Objeto Brabevex Value Type
		/// </summary>
		/// <returns>EString em string</returns>
		public virtual string EKey
		{
			get
			{
				if (brabevexObj == null)
					return "";
				else
					return Convert.ToString(brabevexObj);
			}
		}

		/// <summary>
		/// Carrega um objeto pela chave primaria passand como objeto Object
		/// </summary>
		/// <param name="keyValue">Chave primaria do objeto</param>
		public void Load(Object keyValue)
		{
			// Exists is expected to load the value when it returns true. A failed lookup throws
			// with the description last raised on the thread's exception holder.
			if (!Exists(keyValue))
				throw new BrabevexInvalidFormatException(Thread.Exception.Description);
		}

		/// <summary>
		/// Diz se existe a chave primaria passando o valor como Object
		/// </summary>
		/// <param name="keyValue">Chave Primaria</param>
		/// <returns>Verdadeiro se existir a chave, falso em caso contrario</returns>
		public virtual bool Exists(Object keyValue)
		{
			// The base type never finds a key, so Load on a plain BrabevexValueType always throws.
			return false;
		}
		
		/// <summary>
		/// Carrega um objeto pela chave primaria como string
		/// </summary>
		/// <param name="eK">Chave primaria do objeto</param>
		/// <returns>Chave Primaria</returns>
		public virtual string LoadByEKey(string eK)
		{
			Load (eK);
			return eK;
		}

		/// <summary>
		/// Transforma um objeto value type em um string de acordo com o complemento
		/// que o objeto possui
		/// </summary>
		/// <returns>Objeto Value Type transformado em string</returns>
		public virtual string PsFormat()
		{
			// By default, Brabevex Value type returns its string conversion.
			// Derived types may should apply their own complement.
			if (brabevexObj == null)
				return "";
			else
				return Convert.ToString(brabevexObj);
		}

		/// <summary>
		/// Compara um objeto com outro objeto value type
		/// </summary>
		/// <param name="vl">Objeto a ser comparado</param>
		/// <returns>.NET de acordo com delegado Comparer</returns>
		public int CompareTo(Object vl)
		{
			// Compares the wrapped value against vl with the virtual Compare. The base
			// implementation compares the string forms, so 10 orders before 9.
			return Compare(brabevexObj, vl);
		}
		/// <summary>
		/// Compara dois objetos value type e retorna dependendo do tipo do objeto 
		/// como se faz a comparação
		/// </summary>
		/// <param name="vl1">Primeiro objeto</param>
		/// <param name="vl2">Segundo objeto</param>
		/// <returns>.NET de acordo com delegado Comparer</returns>
		public virtual int Compare(Object vl1, Object vl2)
		{
			 return String.Compare( Convert.ToString(vl1), Convert.ToString(vl2));
		}

		/// <summary>
		/// Extrai valor da expressão de complemento recebida.
		/// </summary>
		private void ExtractPar(string vl)
		{
			// A failed parse raises error 7 with the input text and the partial structure, then
			// throws.
			if (!brabevexComplParserObj.MountCompl(vl, out this.brabevexComplStruct))
			{
				Thread.Exception.Raise ("BrabevexGn", 7, vl+": "+this.brabevexComplStruct);
				throw new BrabevexInvalidFormatException(Thread);
			}
		}

		/// <summary>
		/// Valida o tipo de número recebido
		/// </summary>
		/// <param name="vl">Valor numerico para validar o tipo</param>
		/// <param name="numberType">Tipo de valor recebido que pode ser Número, Decimal ou Inteiro</param>
		protected void ValidateNumber(Object vl, BRABEVEX_NUMBER_TYPE numberType)
		{
			// oVl keeps the caller's original value so the decimal-part check after the switch can
			// compare it with the converted Int64.
			object oVl = vl;
			// vl becomes 0 but oVl stays null. Convert.ToDecimal(null) is 0, so the later
			// comparison still holds.
			if (vl == null) vl = 0;	// Previne do valor ser nulo, trata como '0' se nulo.

			// errorCode selects the coded error that is raised if conversion fails: 4 for the
			// whole-number types and 1 for the decimal types.
			int errorCode = 1;
			decimal aux;
			string intDigits = "";
			string ppDigits = "";
			try
			{
				switch (numberType) {
					case BRABEVEX_NUMBER_TYPE.NATURAL:
						errorCode = 4;
						// Convert.ToInt64 rounds a fractional input, for example 2.5 becomes 2, so
						// a fraction does not throw here. The check after the switch catches it
						// instead.
						vl = System.Convert.ToInt64(vl); // A conversao lança exception se não for possível converter.
						intDigits = vl.ToString();
						break;

					case BRABEVEX_NUMBER_TYPE.NATURAL_ZERO:
						errorCode = 4;
						vl = System.Convert.ToInt64(vl); // A conversao lança exception se não for possível converter.
						intDigits = vl.ToString();
						break;

					case BRABEVEX_NUMBER_TYPE.INTEGER:
						errorCode = 4;
						vl = System.Convert.ToInt64(vl); // A conversao lança exception se não for possível converter.
						intDigits = vl.ToString();
						break;

					case BRABEVEX_NUMBER_TYPE.DECIMAL:
						errorCode = 1;
						aux = System.Convert.ToDecimal(vl);  // A conversao lança exception se não for possível.
						vl = aux;
						// For example, 1.222 splits into intDigits "1" and ppDigits "222".
						this.GetNumberDigits(aux, out intDigits, out ppDigits);
						break;

					case BRABEVEX_NUMBER_TYPE.GENERIC:
						errorCode = 1;
						aux = System.Convert.ToDecimal(vl);  // A conversao lança exception se não for possível.
						vl = aux;
						this.GetNumberDigits(aux, out intDigits, out ppDigits);
						break;

					default:
						// Conjunto Infinito Geral de Numeros.
						errorCode = 1;
						aux = System.Convert.ToDecimal(vl); // Todos os tipos de conversão.  // A conversao lança exception se não for possível.
						vl = aux;
						this.GetNumberDigits(aux, out intDigits, out ppDigits);
						break;
				}
			}
			catch (System.Exception e)
			{
				BrabevexException brabevexException;
				if (e is BrabevexException)
					brabevexException = e as BrabevexException;
				else
					brabevexException = new BrabevexInvalidFormatException(e.Message, e);

				// A BrabevexException is rethrown as it is. Any other exception is wrapped so
				// callers only see BrabevexException types.
				this.Thread.Exception.Raise ("BrabevexGn", errorCode, brabevexException);
				throw brabevexException;
			}

			if ((numberType == BRABEVEX_NUMBER_TYPE.NATURAL) ||
				(numberType.Equals(BRABEVEX_NUMBER_TYPE.NATURAL_ZERO)) ||
				(numberType.Equals(BRABEVEX_NUMBER_TYPE.INTEGER))
			   )
			{
				// Check for decimal part.
				if (Convert.ToDecimal(oVl) != Convert.ToDecimal(vl)) {
					Thread.Exception.Raise ("BrabevexGn", 4);
					throw new BrabevexInvalidFormatException (Thread);
				}

				if ((numberType == BRABEVEX_NUMBER_TYPE.NATURAL) ||
					(numberType.Equals(BRABEVEX_NUMBER_TYPE.NATURAL_ZERO))
				   )
				{
					// Natural zero may contain value zero.
					if (System.Convert.ToInt64(vl) < 0) {
						Thread.Exception.Raise ("BrabevexGn", 2);
						throw new BrabevexInvalidFormatException (Thread);
					}

					// Natural may NOT contain value zero.
					if ((numberType == BRABEVEX_NUMBER_TYPE.NATURAL) && (System.Convert.ToInt64(vl) < 1)) {
						Thread.Exception.Raise ("BrabevexGn", 5);
						throw new BrabevexInvalidFormatException (Thread);
					}
				}
			}

			// Length is checked on the digits joined together with no sign separator, but a
			// negative integer keeps its '-' in intDigits and that counts toward the length.
			ValidateLength(intDigits + ppDigits);

			// For example, MaxLength 10 with Precision 2 allows at most 8 integral characters.
			if (intDigits.Length > (brabevexComplStruct.MaxLength - brabevexComplStruct.Precision)) {
				Thread.Exception.Raise ("BrabevexGn", 40);
				throw new BrabevexInvalidFormatException (Thread);
			}

			// With Precision 0 the fraction length is not limited here. The integral limit is then
			// MaxLength.
			if (brabevexComplStruct.Precision > 0) {
				if (ppDigits.Length > brabevexComplStruct.Precision) {
					Thread.Exception.Raise ("BrabevexGn", 30);
					throw new BrabevexInvalidFormatException (Thread);
				}
			}
		}
		
		/// <summary>
		/// Faz a validação do caracter de um número alfa ou alfa-numerico passado
		/// </summary>
		/// <param name="vl">Valor passado</param>
		/// <param name="streamType">Tipo de Stream como Alpha ou AlphaNum</param>
		protected void ValidateChrStream(object vl, BRABEVEX_STREAM_TYPE streamType)
		{
			int c;
			if (vl == null) vl = "";	// Previne do valor ser nulo, trata como '' se nulo.

			string val = Convert.ToString(vl);

			c = val.Length;

			for(int i=0; i < c; ++i) {
				char ch = val[i];

				// Char.IsDigit and Char.IsLetter accept Unicode digits and letters, not only
				// ASCII.
				if (Char.IsDigit(ch)) {
					// Digito.
					if (streamType == BRABEVEX_STREAM_TYPE.ALPHA) {
						Thread.Exception.Raise ("BrabevexGn", 9);
						throw new BrabevexInvalidFormatException (Thread);
					}
				} else if (Char.IsLetter(ch)) {
					// Letra.
					if (streamType == BRABEVEX_STREAM_TYPE.NUMBER) {
						Thread.Exception.Raise ("BrabevexGn", 10);
						throw new BrabevexInvalidFormatException (Thread);
					}

					if (!brabevexComplStruct.AllowAccentuation) {
						// allowAccentuation is 0
						if (ch > 'z')
						{
							Thread.Exception.Raise ("BrabevexGn", 11);
							throw new BrabevexInvalidFormatException (Thread);
						}
					}
				} else if (Char.IsWhiteSpace(ch)) {
					// Espaço em branco
					if (!brabevexComplStruct.AllowSpace) {
						Thread.Exception.Raise ("BrabevexGn", 8);
						throw new BrabevexInvalidFormatException (Thread);
					}
				} else {
					// Tamém é Invalido qualquer tipo de caracter quando o tipo é Alpha ou AlphaNum
					// porém quando o tipo é Generico válida todo tipo de caracter
					if (!(streamType == BRABEVEX_STREAM_TYPE.GENERIC))
					{
						Thread.Exception.Raise ("BrabevexGn", 3);
						throw new BrabevexInvalidFormatException (Thread);
					}
				}
			}

			// Runs only after every character has passed. The length is measured on the string
			// form, and null counts as length 0.
			ValidateLength(vl);
		}

		/// <summary>
		/// Faz a validação do tamanho(length) de um objeto qualquer
		/// </summary>
		/// <param name="vl">Objeto que deseja Validar com o Length(Tamanho)</param>
		private void ValidateLength(object vl)
		{
			int n_vl, nMin, nMax;
			bool v_len = false;

			// Testa o Comprimento, se foi pre-determinado.
			if (brabevexComplStruct.Length.Count > 0)
			{
				n_vl = Convert.ToString(vl).Length;

				// Olha para todos os Comprimentos Predeterminados pelo usuário
				foreach(string zonelen in brabevexComplStruct.Length)
				{
					BrabevexCompl.GetLimits(zonelen, out nMin, out nMax);
					// The zones are alternatives, and the first zone that matches accepts the
					// value.
					if (nMax > 0) {
						// Varióvel tem valor maximo,
						if ((n_vl >= nMin) && (n_vl <= nMax)) {
							v_len = true;
							break;
						}
					} else {
						// Só tem o Tamanho minimo:
						if (brabevexComplStruct.LengthType == BrabevexCompl.LENGTH_TYPE.VARIABLE) {
							// Com valor de tamanho minimo variável.
							if (n_vl <= nMin) {
								v_len = true;
								break;
							}
						} else {
							// Tamanho de comprimento fixo.
							if (n_vl == nMin) {
								v_len = true;
								break;
							}
						}
					}
				}

				if (!v_len) {
					Thread.Exception.Raise ("BrabevexGn", 6, Convert.ToString(n_vl));
					throw new BrabevexInvalidFormatException (Thread);
				}
			}
		}

		/// <summary>
		/// Retorna parte inteira e a parte fracionaria de um valor numerico.
		/// </summary>
		private void GetNumberDigits (decimal vl, out string integralDigits, out string fractionalDigits)
		{
			integralDigits = "";
			fractionalDigits = "";

			// Strings indicados no comentário apenas para exemplos.
			string[] dv = XmlConvert.ToString (vl).Split (new char[]{'.'}, 2);

			if (dv.Length > 0) {
				integralDigits = dv[0]; // "1"

				if (dv.Length > 1) {
					fractionalDigits = dv[1]; // "222"

					// A zero fraction such as "000" counts as no fractional digits. A fraction
					// longer than the range of Int64 throws here.
					if (Convert.ToInt64 (fractionalDigits) == 0) {
						fractionalDigits = "";
					}
				}
			}
		}
    }
}
