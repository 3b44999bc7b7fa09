/*
 * An exception that carries the name of the stored procedure whose call failed, optionally
 * wrapping the underlying exception.
 */
using System;

namespace Dalrazo.Bd
{
public class DalrazoException : Exception
{
	public DalrazoException(string message, string procedimiento) : this(message, procedimiento, null) {
	}

	public DalrazoException(string message, string procedimiento, Exception inner) : base(message, inner) {
		Procedimiento = procedimiento;
	}

	public string Procedimiento
	{ get; }
}
}
