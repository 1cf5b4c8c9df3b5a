/*
 * Defines an exception type that carries only a message string.
 */
using System;
namespace DalnoRo.Framework
{
	public class ManagedException : System.Exception
	{
		public ManagedException(string p_message)
		: base(p_message)
		{}
	}
}
