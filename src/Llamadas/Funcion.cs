/*
 * Turns a delegate type into a compiled call to a stored procedure. Crear compiles an expression
 * that packs the arguments into an object array, passes it to Ejecutar, copies out values back
 * from the array and casts the result. Ejecutar binds every parameter after the transaction by
 * name and types it from its attributes. It then either runs a non-query and writes the outputs
 * into the array, or reads each row into a proxy whose getters look up columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Dalrazo.Bd.Llamadas
{
public static class Funcion
{
	public class Config
	{
	}

	// T's first parameter is the transaction, the rest are the procedure's; a T that returns
	// IEnumerable of an interface gets each row as that interface.
	public static T Crear<T>(IDbConnection conn, Config config) where T : Delegate {
		MethodInfo firma = typeof(T).GetMethod("Invoke");
		ParameterInfo[] parametros = firma.GetParameters();
		ParameterExpression[] argumentos = parametros.Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
		ParameterExpression valores = Expression.Variable(typeof(object[]), "valores");
		ParameterExpression resultado = Expression.Variable(typeof(object), "resultado");
		// For example, IEnumerable<IDAME_PLANTILLAS> gives IDAME_PLANTILLAS, while void gives null
		// and selects the non-query path.
		Type fila = firma.ReturnType == typeof(void) ? null : firma.ReturnType.GetGenericArguments()[0];
		// Without NombreAttribute on T, GetCustomAttribute returns null and this line throws.
		string nombre = typeof(T).GetCustomAttribute<NombreAttribute>().Nombre;
		Func<object[], object> ejecutar = v => Ejecutar(conn, nombre, parametros, v, fila);
		List<Expression> cuerpo = new List<Expression>();
		// Index 0 holds the transaction; out slots start as null because their incoming values are
		// never read.
		cuerpo.Add(Expression.Assign(valores, Expression.NewArrayInit(typeof(object), argumentos.Select(a => a.IsByRef ? Expression.Constant(null) : (Expression)Expression.Convert(a, typeof(object))))));
		cuerpo.Add(Expression.Assign(resultado, Expression.Invoke(Expression.Constant(ejecutar), valores)));
		for (int i = 1; i < argumentos.Length; i++) {
			if (argumentos[i].IsByRef) {
				// The cast to the parameter's type, such as decimal?, turns a null left by SinNulo
				// into a null value.
				cuerpo.Add(Expression.Assign(argumentos[i], Expression.Convert(Expression.ArrayIndex(valores, Expression.Constant(i)), argumentos[i].Type)));
			}
		}
		// The block's last expression is its value, so this becomes the delegate's return.
		cuerpo.Add(fila == null ? Expression.Empty() : Expression.Convert(resultado, firma.ReturnType));
		return Expression.Lambda<T>(Expression.Block(new[] { valores, resultado }, cuerpo), argumentos).Compile();
	}

	// valores holds the delegate's arguments; the out values are written back into it.
	static object Ejecutar(IDbConnection conn, string nombre, ParameterInfo[] parametros, object[] valores, Type fila) {
		using (IDbCommand comando = conn.CreateCommand()) {
			comando.Transaction = (IDbTransaction)valores[0];
			comando.CommandType = CommandType.StoredProcedure;
			comando.CommandText = nombre;
			// Delegate parameter i maps to command parameter i - 1, because the transaction is not
			// sent.
			for (int i = 1; i < parametros.Length; i++) {
				IDbDataParameter parametro = comando.CreateParameter();
				parametro.ParameterName = parametros[i].Name;
				// Only out parameters become Output; all others are Input.
				parametro.Direction = parametros[i].IsOut ? ParameterDirection.Output : ParameterDirection.Input;
				VARCHAR2Attribute varchar2 = parametros[i].GetCustomAttribute<VARCHAR2Attribute>();
				if (varchar2 != null) {
					parametro.DbType = DbType.String;
					parametro.Size = varchar2.Longitud;
				} else if (parametros[i].IsDefined(typeof(NUMBERAttribute))) {
					parametro.DbType = DbType.Decimal;
				}
				// A null argument is sent as DBNull so the provider passes SQL NULL.
				parametro.Value = valores[i] ?? DBNull.Value;
				comando.Parameters.Add(parametro);
			}
			if (fila == null) {
				comando.ExecuteNonQuery();
				for (int i = 1; i < parametros.Length; i++) {
					// Input slots are overwritten too, but Crear copies back only by-ref ones.
					valores[i] = SinNulo(((IDataParameter)comando.Parameters[i - 1]).Value);
				}
				return null;
			}
			// A List of the row type lets the cast to the delegate's IEnumerable return type
			// succeed.
			IList filas = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(fila));
			using (IDataReader lector = comando.ExecuteReader()) {
				while (lector.Read()) {
					// DispatchProxy.Create requires fila to be an interface.
					Fila objeto = (Fila)DispatchProxy.Create(fila, typeof(Fila));
					for (int i = 0; i < lector.FieldCount; i++) {
						objeto.columnas[lector.GetName(i)] = SinNulo(lector.GetValue(i));
					}
					filas.Add(objeto);
				}
			}
			return filas;
		}
	}

	static object SinNulo(object valor) {
		return valor is DBNull ? null : valor;
	}

	class Fila : DispatchProxy
	{
		/// <summary>
		/// Case-insensitive keys let getter P_GAART_COD match a column named p_gaart_cod.
		/// </summary>
		public readonly Dictionary<string, object> columnas = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		protected override object Invoke(MethodInfo metodo, object[] args) {
			// Strips "get_" from the getter name; a property with no matching column throws
			// KeyNotFoundException.
			return columnas[metodo.Name.Substring("get_".Length)];
		}
	}
}
}
