/*
 * Exposes four database package routines as typed C# calls. Each routine has a delegate whose
 * Nombre attribute gives the routine name and whose parameter attributes give the database types.
 * A public static method builds that delegate with Llamadas.Funcion.Crear from the transaction's
 * connection, then runs it in the same transaction. Any failure in either step is rethrown as a
 * DalrazoException tagged with the routine name. Two routines return rows typed by small read-only
 * interfaces, and a second CONTROL_ARTICULO overload turns a non-empty error output into an
 * exception.
 */
using System;
using System.Collections.Generic;
using Dalrazo.Bd.Llamadas;
using System.Data;

namespace Dalrazo.Bd
{
public static class Cs_rfetiq_pkg
{
	#region Proxies

	/// <summary>
	/// The string in Nombre must match the package routine exactly, and the delegate's parameter
	/// order must match the order in which each wrapper below passes its arguments.
	/// </summary>
	[Nombre("CS_RFETIQ_PKG.COMPONER_PANTALLA")]
	public delegate void __COMPONER_PANTALLA_VVVoNoVoVoN(IDbTransaction p_transaccion, [VARCHAR2(4)] string p_empgrupo_cod, [VARCHAR2(4)] string p_emp_cod, [VARCHAR2] string p_programa, [NUMBER] out decimal? p_copias, [VARCHAR2] out string p_impresora, [VARCHAR2] out string p_deshas, [NUMBER] out decimal? p_lista);

	[Nombre("CS_RFETIQ_PKG.CONTROL_ARTICULO")]
	public delegate void __CONTROL_ARTICULO_VVVNoVoVoVoVoVoVoVoV(IDbTransaction p_transaccion, [VARCHAR2(4)] string p_empgrupo_cod, [VARCHAR2(4)] string p_emp_cod, [VARCHAR2(20)] string p_gaart_cod, [NUMBER] decimal? p_lista, [VARCHAR2(20)] out string p_gaart_out, [VARCHAR2(40)] out string p_descrip, [VARCHAR2(1)] out string p_ubic_sn, [VARCHAR2(1)] out string p_lotes_sn, [VARCHAR2(4)] out string p_gaunitip_uni1, [VARCHAR2(4)] out string p_gaunitip_uni2, [VARCHAR2] out string p_mensaje_info, [VARCHAR2] out string p_mensaje_error);

	[Nombre("CS_RFETIQ_PKG.DAME_DATOS_PEDIDO")]
	public delegate IEnumerable<IDAME_DATOS_PEDIDO> __DAME_DATOS_PEDIDO_N(IDbTransaction p_transaccion, [NUMBER] decimal? p_lista);
	/// <summary>
	/// Shape of each row returned by DAME_DATOS_PEDIDO; callers only read these values.
	/// </summary>
	public interface IDAME_DATOS_PEDIDO
	{
		string P_GAART_COD
		{ get; }
		string P_DESCRIP_LIN
		{ get; }
		decimal? P_C_UNI1
		{ get; }

	}
	
	[Nombre("CS_RFETIQ_PKG.DAME_PLANTILLAS")]
	public delegate IEnumerable<IDAME_PLANTILLAS> __DAME_PLANTILLAS_VVVVVVN(IDbTransaction p_transaccion, [VARCHAR2(4)] string p_empgrupo_cod, [VARCHAR2(4)] string p_emp_cod, [VARCHAR2(1)] string p_tip_vc, [VARCHAR2(10)] string p_modulo, [VARCHAR2(1)] string p_hist_sn, [VARCHAR2] string p_programa, [NUMBER] decimal? p_lista);
	/// <summary>
	/// Shape of each row returned by DAME_PLANTILLAS; callers only read these values.
	/// </summary>
	public interface IDAME_PLANTILLAS
	{
		string P_DOCTIP
		{ get; }
		string P_OPCION
		{ get; }
		string P_PLANTILLA
		{ get; }

	}
	#endregion

	#region Funciones

	public static void COMPONER_PANTALLA(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_programa, out decimal? p_copias, out string p_impresora, out string p_deshas, out decimal? p_lista, Llamadas.Funcion.Config _p_config = null) {
		// The connection is read outside both try blocks, so a null transaction fails here with a
		// plain NullReferenceException rather than a DalrazoException.
		IDbConnection conn = p_transaccion.Connection;
		__COMPONER_PANTALLA_VVVoNoVoVoN funcion;
		// Creation and invocation sit in separate try blocks; each wraps its failure with the same
		// routine name and keeps the original exception as the inner one.
		try {
			funcion = Llamadas.Funcion.Crear<__COMPONER_PANTALLA_VVVoNoVoVoN>(conn, _p_config);
		} catch (Exception ex) {
			throw new DalrazoException(ex.Message, "CS_RFETIQ_PKG.COMPONER_PANTALLA", ex);
		}
		try {
			funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_programa, out p_copias, out p_impresora, out p_deshas, out p_lista);
		} catch (Exception ex) {
			throw new DalrazoException(ex.Message, "CS_RFETIQ_PKG.COMPONER_PANTALLA", ex);
		}
	}

	public static void CONTROL_ARTICULO(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_gaart_cod, decimal? p_lista, out string p_gaart_out, out string p_descrip, out string p_ubic_sn, out string p_lotes_sn, out string p_gaunitip_uni1, out string p_gaunitip_uni2, out string p_mensaje_info, out string p_mensaje_error, Llamadas.Funcion.Config _p_config = null) {
		IDbConnection conn = p_transaccion.Connection;
		__CONTROL_ARTICULO_VVVNoVoVoVoVoVoVoVoV funcion;
		try {
			funcion = Llamadas.Funcion.Crear<__CONTROL_ARTICULO_VVVNoVoVoVoVoVoVoVoV>(conn, _p_config);
		} catch (Exception ex) {
			throw new DalrazoException(ex.Message, "CS_RFETIQ_PKG.CONTROL_ARTICULO", ex);
		}
		try {
			funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_gaart_cod, p_lista, out p_gaart_out, out p_descrip, out p_ubic_sn, out p_lotes_sn, out p_gaunitip_uni1, out p_gaunitip_uni2, out p_mensaje_info, out p_mensaje_error);
		} catch (Exception ex) {
			throw new DalrazoException(ex.Message, "CS_RFETIQ_PKG.CONTROL_ARTICULO", ex);
		}
	}
	/// <summary>
	/// This overload hides the error output and the config. It calls the full overload with a null
	/// config, then raises the error text as an exception. For example, an error output of "X"
	/// throws a DalrazoException with message "X" and no inner exception, while a null or empty
	/// error lets the call return normally, info message included.
	/// </summary>
	public static void CONTROL_ARTICULO(IDbTransaction p_transaccion, [VARCHAR2(4)] string p_empgrupo_cod, [VARCHAR2(4)] string p_emp_cod, [VARCHAR2(20)] string p_gaart_cod, [NUMBER] decimal? p_lista, [VARCHAR2(20)] out string p_gaart_out, [VARCHAR2(40)] out string p_descrip, [VARCHAR2(1)] out string p_ubic_sn, [VARCHAR2(1)] out string p_lotes_sn, [VARCHAR2(4)] out string p_gaunitip_uni1, [VARCHAR2(4)] out string p_gaunitip_uni2, [VARCHAR2] out string p_mensaje_info) {
		string p_gaart_out_local;
		string p_descrip_local;
		string p_ubic_sn_local;
		string p_lotes_sn_local;
		string p_gaunitip_uni1_local;
		string p_gaunitip_uni2_local;
		string p_mensaje_info_local;
		string p_mensaje_error_local;
		// The call fills locals first, so the caller's out values are set only once the error
		// check has passed.
		CONTROL_ARTICULO(p_transaccion, p_empgrupo_cod, p_emp_cod, p_gaart_cod, p_lista, out p_gaart_out_local, out p_descrip_local, out p_ubic_sn_local, out p_lotes_sn_local, out p_gaunitip_uni1_local, out p_gaunitip_uni2_local, out p_mensaje_info_local, out p_mensaje_error_local);
		if (!string.IsNullOrEmpty(p_mensaje_error_local)) {
			throw new DalrazoException(p_mensaje_error_local, "CS_RFETIQ_PKG.CONTROL_ARTICULO");
		}
		// These assignments are reached only when no error came back; C# requires every out
		// parameter to be set before a normal return.
		p_gaart_out = p_gaart_out_local;
		p_descrip = p_descrip_local;
		p_ubic_sn = p_ubic_sn_local;
		p_lotes_sn = p_lotes_sn_local;
		p_gaunitip_uni1 = p_gaunitip_uni1_local;
		p_gaunitip_uni2 = p_gaunitip_uni2_local;
		p_mensaje_info = p_mensaje_info_local;
	}

	public static IEnumerable<IDAME_DATOS_PEDIDO> DAME_DATOS_PEDIDO(IDbTransaction p_transaccion, decimal? p_lista, Llamadas.Funcion.Config _p_config = null) {
		IDbConnection conn = p_transaccion.Connection;
		__DAME_DATOS_PEDIDO_N funcion;
		try {
			funcion = Llamadas.Funcion.Crear<__DAME_DATOS_PEDIDO_N>(conn, _p_config);
		} catch (Exception ex) {
			throw new DalrazoException(ex.Message, "CS_RFETIQ_PKG.DAME_DATOS_PEDIDO", ex);
		}
		try {
			// Only exceptions raised while funcion runs are wrapped. Any exception raised later,
			// while the caller enumerates the returned sequence, occurs outside this try and is
			// not wrapped.
			return funcion(p_transaccion, p_lista);
		} catch (Exception ex) {
			throw new DalrazoException(ex.Message, "CS_RFETIQ_PKG.DAME_DATOS_PEDIDO", ex);
		}
	}
	
	public static IEnumerable<IDAME_PLANTILLAS> DAME_PLANTILLAS(IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_tip_vc, string p_modulo, string p_hist_sn, string p_programa, decimal? p_lista, Llamadas.Funcion.Config _p_config = null) {
		IDbConnection conn = p_transaccion.Connection;
		__DAME_PLANTILLAS_VVVVVVN funcion;
		try {
			funcion = Llamadas.Funcion.Crear<__DAME_PLANTILLAS_VVVVVVN>(conn, _p_config);
		} catch (Exception ex) {
			throw new DalrazoException(ex.Message, "CS_RFETIQ_PKG.DAME_PLANTILLAS", ex);
		}
		try {
			// The arguments go in the delegate's declared order; swapping two string arguments
			// would still compile but would bind the wrong values.
			return funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tip_vc, p_modulo, p_hist_sn, p_programa, p_lista);
		} catch (Exception ex) {
			throw new DalrazoException(ex.Message, "CS_RFETIQ_PKG.DAME_PLANTILLAS", ex);
		}
	}
	

	#endregion
}
}
