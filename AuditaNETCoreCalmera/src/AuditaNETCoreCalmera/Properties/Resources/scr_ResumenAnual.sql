-- Resumen anual de comprobantes vigentes del SAT por mes y tipo. Parametros: @ANIO, @ORIGEN, @INICIALES.
SELECT M.Mes AS MES, M.TipoComprobante AS TIPOCOMPROBANTE, COUNT(*) AS COMPROBANTES,
       SUM(ISNULL(M.Subtotal, 0) * ISNULL(NULLIF(M.TipoCambio, 0), 1)) AS SUBTOTAL,
       SUM(ISNULL(M.Descuento, 0) * ISNULL(NULLIF(M.TipoCambio, 0), 1)) AS DESCUENTO,
       SUM(ISNULL(M.Iva, 0) * ISNULL(NULLIF(M.TipoCambio, 0), 1)) AS IVA,
       SUM(ISNULL(M.Total, 0) * ISNULL(NULLIF(M.TipoCambio, 0), 1)) AS TOTAL,
       @INICIALES AS USUARIO
FROM dbgMaestraSAT M
WHERE M.Anio = @ANIO AND M.Origen = @ORIGEN AND M.Cancelado = 0
GROUP BY M.Mes, M.TipoComprobante
ORDER BY dbo.FN_GETMONTH_NUMNAME(M.Mes), M.TipoComprobante
