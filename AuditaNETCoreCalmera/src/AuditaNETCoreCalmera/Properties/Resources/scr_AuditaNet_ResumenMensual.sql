-- Resumen mensual por RFC de la contraparte. Parametros: @ANIO, @MES, @CANCELADOS (1 incluye cancelados), @ORIGEN, @INICIALES.
SELECT CASE WHEN M.Origen = 'Proveedores' THEN M.RFCEmisor ELSE M.RFCReceptor END AS RFC,
       MAX(CASE WHEN M.Origen = 'Proveedores' THEN M.RazonSocialEmisor ELSE M.RazonSocialReceptor END) AS RAZONSOCIAL,
       M.TipoComprobante AS TIPOCOMPROBANTE, COUNT(*) AS COMPROBANTES,
       SUM(CASE WHEN M.Cancelado = 1 THEN 1 ELSE 0 END) AS CANCELADOS,
       SUM(ISNULL(M.Subtotal, 0) * ISNULL(NULLIF(M.TipoCambio, 0), 1)) AS SUBTOTAL,
       SUM(ISNULL(M.Iva, 0) * ISNULL(NULLIF(M.TipoCambio, 0), 1)) AS IVA,
       SUM(ISNULL(M.Total, 0) * ISNULL(NULLIF(M.TipoCambio, 0), 1)) AS TOTAL,
       @INICIALES AS USUARIO
FROM dbgMaestraSAT M
WHERE M.Anio = @ANIO AND dbo.FN_GETMONTH_NUMNAME(M.Mes) = dbo.FN_GETMONTH_NUMNAME(@MES) AND M.Origen = @ORIGEN AND (@CANCELADOS = 1 OR M.Cancelado = 0)
GROUP BY CASE WHEN M.Origen = 'Proveedores' THEN M.RFCEmisor ELSE M.RFCReceptor END, M.TipoComprobante
ORDER BY RFC, TIPOCOMPROBANTE
