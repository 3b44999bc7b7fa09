-- Stand-in for the database package CS_RFETIQ_PKG, which can't be had here: small tables with sample
-- rows, and in schema cs_rfetiq_pkg one function a procedure, with the parameters of its delegate.
CREATE SCHEMA cs_rfetiq_pkg;

CREATE TABLE pantallas (empgrupo_cod text, emp_cod text, programa text, copias numeric, impresora text, deshas text, lista numeric);
CREATE TABLE articulos (empgrupo_cod text, emp_cod text, gaart_cod text, descrip text, ubic_sn text, lotes_sn text, uni1 text, uni2 text);
CREATE TABLE lineas (lista numeric, gaart_cod text, descrip_lin text, c_uni1 numeric);
CREATE TABLE plantillas (empgrupo_cod text, emp_cod text, tip_vc text, modulo text, hist_sn text, programa text, doctip text, opcion text, plantilla text);

INSERT INTO pantallas VALUES ('01', '01', 'RFETIQ', 2, 'ZEBRA1', 'D', 1001);
INSERT INTO articulos VALUES ('01', '01', 'A100', 'Tornillo M6', 'S', 'N', 'UD', 'CAJA'), ('01', '01', 'A200', 'Tuerca M6', 'N', 'S', 'UD', NULL);
INSERT INTO lineas VALUES (1001, 'A100', 'Tornillo M6 zincado', 5), (1001, 'A300', 'Arandela 6', NULL);
INSERT INTO plantillas VALUES ('01', '01', 'V', 'ETIQ', 'N', 'RFETIQ', 'ALB', '1', 'etiqueta_albaran'),
	('01', '01', 'V', 'PEDI', 'N', 'RFETIQ', 'PED', '1', 'etiqueta_pedido');

CREATE FUNCTION cs_rfetiq_pkg.componer_pantalla(p_empgrupo_cod text, p_emp_cod text, p_programa text, OUT p_copias numeric, OUT p_impresora text, OUT p_deshas text, OUT p_lista numeric) LANGUAGE sql AS $$
	SELECT copias, impresora, deshas, lista FROM pantallas
	WHERE empgrupo_cod = p_empgrupo_cod AND emp_cod = p_emp_cod AND programa = p_programa
$$;

CREATE FUNCTION cs_rfetiq_pkg.control_articulo(p_empgrupo_cod text, p_emp_cod text, p_gaart_cod text, p_lista numeric, OUT p_gaart_out text, OUT p_descrip text, OUT p_ubic_sn text, OUT p_lotes_sn text, OUT p_gaunitip_uni1 text, OUT p_gaunitip_uni2 text, OUT p_mensaje_info text, OUT p_mensaje_error text) LANGUAGE sql AS $$
	SELECT a.gaart_cod, a.descrip, a.ubic_sn, a.lotes_sn, a.uni1, a.uni2,
		CASE WHEN a.gaart_cod IS NOT NULL AND NOT EXISTS (SELECT FROM lineas l WHERE l.lista = p_lista AND l.gaart_cod = a.gaart_cod) THEN 'El articulo no esta en la lista ' || p_lista END,
		CASE WHEN a.gaart_cod IS NULL THEN 'No existe el articulo ' || p_gaart_cod END
	FROM (SELECT) x LEFT JOIN articulos a ON a.empgrupo_cod = p_empgrupo_cod AND a.emp_cod = p_emp_cod AND a.gaart_cod = p_gaart_cod
$$;

CREATE FUNCTION cs_rfetiq_pkg.dame_datos_pedido(p_lista numeric) RETURNS TABLE (p_gaart_cod text, p_descrip_lin text, p_c_uni1 numeric) LANGUAGE sql AS $$
	SELECT gaart_cod, descrip_lin, c_uni1 FROM lineas WHERE lista = p_lista ORDER BY gaart_cod
$$;

CREATE FUNCTION cs_rfetiq_pkg.dame_plantillas(p_empgrupo_cod text, p_emp_cod text, p_tip_vc text, p_modulo text, p_hist_sn text, p_programa text, p_lista numeric) RETURNS TABLE (p_doctip text, p_opcion text, p_plantilla text) LANGUAGE sql AS $$
	SELECT doctip, opcion, plantilla FROM plantillas
	WHERE empgrupo_cod = p_empgrupo_cod AND emp_cod = p_emp_cod AND tip_vc = p_tip_vc AND modulo = p_modulo AND hist_sn = p_hist_sn AND programa = p_programa
	ORDER BY doctip
$$;
