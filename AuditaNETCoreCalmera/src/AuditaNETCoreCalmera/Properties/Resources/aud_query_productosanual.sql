-- Conceptos de los comprobantes de ingreso vigentes del año (fuente del cubo ResumenAnualProductos).
-- Parametros: @ANIO, @ORIGEN.
SELECT M.Anio AS ANIO, M.Mes AS MES, M.Origen AS ORIGEN,
       CASE WHEN M.Origen = 'Proveedores' THEN M.RFCEmisor ELSE M.RFCReceptor END AS RFC,
       CASE WHEN M.Origen = 'Proveedores' THEN M.RazonSocialEmisor ELSE M.RazonSocialReceptor END AS RAZONSOCIAL,
       D.ClaveProdServ AS CLAVEPRODSERV, D.Descripcion AS DESCRIPCION, D.Unidad AS UNIDAD,
       D.Cantidad AS CANTIDAD, ISNULL(D.Importe, 0) * ISNULL(NULLIF(M.TipoCambio, 0), 1) AS IMPORTE
FROM dbgMaestraSAT M
JOIN dbgComprobanteSATENC C ON C.IdMaestra = M.ID
JOIN dbgComprobanteSATDET D ON D.IdComprobante = C.ID
WHERE M.Anio = @ANIO AND M.Origen = @ORIGEN AND M.TipoComprobante = 'Ingreso' AND M.Cancelado = 0
ORDER BY dbo.FN_GETMONTH_NUMNAME(M.Mes), D.ClaveProdServ
