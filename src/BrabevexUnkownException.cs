using System;
using Brabevex.Context;

namespace Brabevex
{
	/// <summary>Excepción desconocida.</summary>
	public class BrabevexUnkownException : BrabevexException
	{
		#region Constructores

		/// <summary>Inicializa una instancia de la clase BrabevexUnkownException.</summary>
		/// <param name="message">Mensaje.</param>
		public BrabevexUnkownException(string message) : 
            base(message) 
        {
		}

		/// <summary>Inicializa una instancia de la clase BrabevexUnkownException con un mensaje y una 
		/// excepción propagada.</summary>
		/// <param name="message">Mensaje.</param>
        /// <param name="innerExc">Excepción propagada.</param>
        public BrabevexUnkownException(string message, Exception innerExc) : 
            base(message, innerExc) 
        {
		}

        /// <summary>Inicializa una instancia de la clase BrabevexUnkownException.</summary>
        /// <param name="thread">Contexto del Thread de Brabevex.</param>
        public BrabevexUnkownException(BrabevexThreadContext thread) :
			this(thread, null)
		{
		}
        
        /// <summary>Inicializa una instancia de la clase BrabevexUnkownException con un mensaje y una 
		/// excepción propagada.</summary>
        /// <param name="thread">Contexto del Thread de Brabevex.</param>
        /// <param name="innerExc">Excepción propagada.</param>
        public BrabevexUnkownException(BrabevexThreadContext thread, Exception innerExc) :
            base(thread, innerExc)
        {
        }

		#endregion // Constructores

		#region Propiedades

		/// <summary>Identificador de la excepción.</summary>
		public override short Id
		{
			get { return 1999; }
		}

		/// <summary>Indica si se debe almacenar traza de la excepción.</summary>
		public override bool MustRegisterTrace
		{
			get { return true; }
		}

		#endregion // Propiedades

	}
}
