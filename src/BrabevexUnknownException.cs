using System;
using Brabevex.Context;

namespace Brabevex
{
	/// <summary>Excepción desconocida.</summary>
	public class BrabevexUnknownException : BrabevexException
	{
		#region Constructores

		/// <summary>Inicializa una instancia de la clase BrabevexUnknownException.</summary>
		/// <param name="message">Mensaje.</param>
		public BrabevexUnknownException(string message) : 
            base(message) 
        {
		}

		/// <summary>Inicializa una instancia de la clase BrabevexUnknownException con un mensaje y una 
		/// excepción propagada.</summary>
		/// <param name="message">Mensaje.</param>
        /// <param name="innerExc">Excepción propagada.</param>
        public BrabevexUnknownException(string message, System.Exception innerExc) : 
            base(message, innerExc) 
        {
		}

        /// <summary>Inicializa una instancia de la clase BrabevexUnknownException.</summary>
        /// <param name="thread">Contexto del Thread de Brabevex.</param>
        public BrabevexUnknownException(BrabevexThreadContext thread) :
			this(thread, null)
		{
		}
        
        /// <summary>Inicializa una instancia de la clase BrabevexUnknownException con un mensaje y una 
		/// excepción propagada.</summary>
        /// <param name="thread">Contexto del Thread de Brabevex.</param>
        /// <param name="innerExc">Excepción propagada.</param>
        public BrabevexUnknownException(BrabevexThreadContext thread, System.Exception innerExc) :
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
