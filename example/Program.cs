/*
 * Opens a connection from the DALRAZO_BD environment variable, or a local default, and runs every
 * call in one transaction. It first composes the screen to get the copies, printer and list. It
 * then checks each item code against that list and prints the order lines and templates for it.
 */
using System;
using System.Data;
using Dalrazo.Bd;
using Npgsql;

// Arguments: empgrupo emp programa tip_vc modulo hist_sn, then the item codes to check.
using NpgsqlConnection conn = new NpgsqlConnection(Environment.GetEnvironmentVariable("DALRAZO_BD") ?? "Host=localhost;Port=5433;Username=postgres");
conn.Open();
using IDbTransaction transaccion = conn.BeginTransaction();
Cs_rfetiq_pkg.COMPONER_PANTALLA(transaccion, args[0], args[1], args[2], out decimal? copias, out string impresora, out string deshas, out decimal? lista);
Console.WriteLine($"Copias {copias}, impresora {impresora}, deshas {deshas}, lista {lista}");
// Indexes 0 to 5 hold the fixed arguments, so item codes start at 6.
for (int i = 6; i < args.Length; i++) {
	try {
		Cs_rfetiq_pkg.CONTROL_ARTICULO(transaccion, args[0], args[1], args[i], lista, out string gaart, out string descrip, out string ubic_sn, out string lotes_sn, out string uni1, out string uni2, out string info);
		Console.WriteLine($"Articulo {gaart}: {descrip}, {ubic_sn} {lotes_sn} {uni1} {uni2} {info}");
	} catch (DalrazoException ex) {
		Console.WriteLine($"Articulo {args[i]}: {ex.Message}");
	}
}
foreach (Cs_rfetiq_pkg.IDAME_DATOS_PEDIDO linea in Cs_rfetiq_pkg.DAME_DATOS_PEDIDO(transaccion, lista)) {
	Console.WriteLine($"Linea {linea.P_GAART_COD}: {linea.P_DESCRIP_LIN}, {linea.P_C_UNI1}");
}
// The program argument, args[2], moves after tip_vc, modulo and hist_sn here.
foreach (Cs_rfetiq_pkg.IDAME_PLANTILLAS plantilla in Cs_rfetiq_pkg.DAME_PLANTILLAS(transaccion, args[0], args[1], args[3], args[4], args[5], args[2], lista)) {
	Console.WriteLine($"Plantilla {plantilla.P_DOCTIP} {plantilla.P_OPCION}: {plantilla.P_PLANTILLA}");
}
