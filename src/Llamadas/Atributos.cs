/*
 * Attributes that Funcion reads from a procedure delegate: the procedure name on the delegate
 * type, and database types on its parameters.
 */
using System;

namespace Dalrazo.Bd.Llamadas
{
[AttributeUsage(AttributeTargets.Delegate)]
public class NombreAttribute : Attribute
{
	public NombreAttribute(string nombre) {
		Nombre = nombre;
	}

	public string Nombre
	{ get; }
}

[AttributeUsage(AttributeTargets.Parameter)]
public class VARCHAR2Attribute : Attribute
{
	/// <summary>
	/// Leaves Longitud at 0, which becomes the parameter Size.
	/// </summary>
	public VARCHAR2Attribute() {
	}

	public VARCHAR2Attribute(int longitud) {
		Longitud = longitud;
	}

	public int Longitud
	{ get; }
}

[AttributeUsage(AttributeTargets.Parameter)]
public class NUMBERAttribute : Attribute
{
}
}
