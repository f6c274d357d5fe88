/*
 * An exception for application errors that is built from a message or a thread context, may wrap
 * an inner exception, and always reports Id 2000.
 */
using System;

using Brabevex.Context;

namespace Brabevex
{
	public class BrabevexApplicationException : BrabevexException
	{
		public BrabevexApplicationException (string message) : base(message)
		{}
		public BrabevexApplicationException (string message, System.Exception innerExc) : base (message, innerExc)
		{ }

		/// <summary>
		/// Passes null so that both thread-context constructors share one path to the base.
		/// </summary>
		public BrabevexApplicationException (BrabevexThreadContext thread) : this (thread, null)
		{}

		public BrabevexApplicationException (BrabevexThreadContext thread, System.Exception innerExc) : base (thread, innerExc)
		{ }

		override public short Id { get { return 2000; } }
	}
}
