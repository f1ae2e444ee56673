-- Resumen anual de facturas PPD por mes: total, pagado hasta @FECHAPAGO (yyyy-MM-dd) y saldo.
-- La fecha de la factura sigue la configuracion general (TipoFecha). Parametros: @ANIO, @ORIGEN, @INICIALES, @FECHAPAGO.
SELECT MONTH(X.FECHA) AS MES, COUNT(*) AS FACTURAS, SUM(X.TOTAL) AS TOTAL, SUM(X.PAGADO) AS PAGADO,
       SUM(X.TOTAL - X.PAGADO) AS SALDO, @INICIALES AS USUARIO
FROM (SELECT CASE WHEN (SELECT TOP 1 G.TipoFecha FROM gGeneralConfigTableName G) = N'Fecha de Facturación'
                  THEN M.FechaFacturacion ELSE M.FechaTimbrado END AS FECHA,
             ISNULL(M.Total, 0) AS TOTAL,
             ISNULL((SELECT SUM(DR.ImpPagado)
                     FROM dbComplementosPagosDoctoRelacionadoSAT DR
                     JOIN dbComplementosPagosPagoSAT P ON P.ID = DR.IdPago
                     JOIN dbgMaestraSAT MP ON MP.ID = P.IdMaestra
                     WHERE DR.IdDocumento = M.UUID AND MP.Cancelado = 0
                       AND P.FechaPago < DATEADD(DAY, 1, CONVERT(DATETIME, @FECHAPAGO))), 0.0) AS PAGADO
      FROM dbgMaestraSAT M
      WHERE M.Origen = @ORIGEN AND M.TipoComprobante = 'Ingreso' AND M.MetodoDePago = 'PPD' AND M.Cancelado = 0) X
WHERE YEAR(X.FECHA) = @ANIO
GROUP BY MONTH(X.FECHA)
ORDER BY MES
