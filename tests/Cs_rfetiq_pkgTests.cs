/*
 * xUnit tests that run the Cs_rfetiq_pkg calls against the PostgreSQL database named by
 * DALRAZO_BD. Each test opens its own connection and transaction, and no test commits. The
 * expected values depend on rows already in that database.
 */
using System;
using System.Data;
using System.Linq;
using Npgsql;
using Xunit;

namespace Dalrazo.Bd.Tests
{
public class Cs_rfetiq_pkgTests : IDisposable
{
	readonly NpgsqlConnection conn = new NpgsqlConnection(Environment.GetEnvironmentVariable("DALRAZO_BD") ?? "Host=localhost;Port=5433;Username=postgres");
	readonly IDbTransaction transaccion;

	/// <summary>
	/// xUnit builds a new instance per test, so each test gets a fresh transaction.
	/// </summary>
	public Cs_rfetiq_pkgTests() {
		conn.Open();
		transaccion = conn.BeginTransaction();
	}

	public void Dispose() {
		// Closing the connection with the transaction still open discards its changes.
		conn.Dispose();
	}

	[Fact]
	public void COMPONER_PANTALLA() {
		Cs_rfetiq_pkg.COMPONER_PANTALLA(transaccion, "01", "01", "RFETIQ", out decimal? copias, out string impresora, out string deshas, out decimal? lista);
		// List 1001, returned for program RFETIQ, is the list the other tests pass.
		Assert.Equal((2m, "ZEBRA1", "D", 1001m), (copias, impresora, deshas, lista));
	}

	[Fact]
	public void CONTROL_ARTICULO_con_mensaje_de_error() {
		// The overload with an extra error output returns info's message while error stays null,
		// so an info message does not count as an error.
		Cs_rfetiq_pkg.CONTROL_ARTICULO(transaccion, "01", "01", "A200", 1001m, out string gaart, out string descrip, out string ubic_sn, out string lotes_sn, out string uni1, out string uni2, out string info, out string error);
		Assert.Equal(("A200", "Tuerca M6", "N", "S", "UD", null, "El articulo no esta en la lista 1001", null), (gaart, descrip, ubic_sn, lotes_sn, uni1, uni2, info, error));
	}

	[Fact]
	public void CONTROL_ARTICULO_sin_mensaje_de_error() {
		Cs_rfetiq_pkg.CONTROL_ARTICULO(transaccion, "01", "01", "A100", 1001m, out string gaart, out string descrip, out string ubic_sn, out string lotes_sn, out string uni1, out string uni2, out string info);
		Assert.Equal(("A100", "Tornillo M6", "S", "N", "UD", "CAJA", null), (gaart, descrip, ubic_sn, lotes_sn, uni1, uni2, info));
	}

	[Fact]
	public void DAME_DATOS_PEDIDO() {
		var lineas = Cs_rfetiq_pkg.DAME_DATOS_PEDIDO(transaccion, 1001m).Select(l => (l.P_GAART_COD, l.P_DESCRIP_LIN, l.P_C_UNI1));
		// The null unit in the second line shows DBNull columns arriving as null.
		Assert.Equal(new[] { ("A100", "Tornillo M6 zincado", (decimal?)5m), ("A300", "Arandela 6", null) }, lineas);
	}

	[Fact]
	public void DAME_PLANTILLAS() {
		var plantillas = Cs_rfetiq_pkg.DAME_PLANTILLAS(transaccion, "01", "01", "V", "ETIQ", "N", "RFETIQ", 1001m).Select(p => (p.P_DOCTIP, p.P_OPCION, p.P_PLANTILLA));
		Assert.Equal(new[] { ("ALB", "1", "etiqueta_albaran") }, plantillas);
	}

	[Fact]
	public void Articulo_que_no_existe() {
		Cs_rfetiq_pkg.CONTROL_ARTICULO(transaccion, "01", "01", "X999", 1001m, out string gaart, out _, out _, out _, out _, out _, out _, out string error);
		Assert.Equal((null, "No existe el articulo X999"), (gaart, error));
		// For the same missing item, the overload without error throws instead, with that message
		// and the package-qualified procedure name.
		DalrazoException ex = Assert.Throws<DalrazoException>(() => Cs_rfetiq_pkg.CONTROL_ARTICULO(transaccion, "01", "01", "X999", 1001m, out _, out _, out _, out _, out _, out _, out _));
		Assert.Equal(("No existe el articulo X999", "CS_RFETIQ_PKG.CONTROL_ARTICULO"), (ex.Message, ex.Procedimiento));
	}

	[Fact]
	public void Fallo_de_la_base_de_datos() {
		// After the rollback the transaction can no longer run commands, so the provider's
		// InvalidOperationException arrives wrapped, with its message copied.
		transaccion.Rollback();
		DalrazoException ex = Assert.Throws<DalrazoException>(() => Cs_rfetiq_pkg.DAME_DATOS_PEDIDO(transaccion, 1001m));
		Assert.Equal("CS_RFETIQ_PKG.DAME_DATOS_PEDIDO", ex.Procedimiento);
		Assert.IsType<InvalidOperationException>(ex.InnerException);
		Assert.Equal(ex.InnerException.Message, ex.Message);
	}

	[Fact]
	public void Nulos() {
		// A null list yields an empty sequence rather than an exception, and an unknown program
		// leaves the outputs null.
		Assert.Empty(Cs_rfetiq_pkg.DAME_DATOS_PEDIDO(transaccion, null));
		Cs_rfetiq_pkg.COMPONER_PANTALLA(transaccion, "01", "01", "OTRO", out decimal? copias, out string impresora, out _, out decimal? lista);
		Assert.Equal((null, null, null), (copias, impresora, lista));
	}
}
}
