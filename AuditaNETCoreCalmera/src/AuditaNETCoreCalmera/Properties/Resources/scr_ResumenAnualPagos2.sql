-- Detalle anual de facturas PPD: total, pagado hasta @FECHAPAGO (yyyy-MM-dd) y saldo de cada factura.
-- La fecha de la factura sigue la configuracion general (TipoFecha). Parametros: @ANIO, @ORIGEN, @INICIALES, @FECHAPAGO.
SELECT X.UUID, X.SERIE, X.FOLIO, X.FECHA, X.RFC, X.RAZONSOCIAL, X.TOTAL, X.PAGADO,
       X.TOTAL - X.PAGADO AS SALDO, @INICIALES AS USUARIO
FROM (SELECT M.UUID, M.Serie AS SERIE, M.Folio AS FOLIO,
             CASE WHEN (SELECT TOP 1 G.TipoFecha FROM gGeneralConfigTableName G) = N'Fecha de Facturación'
                  THEN M.FechaFacturacion ELSE M.FechaTimbrado END AS FECHA,
             CASE WHEN M.Origen = 'Proveedores' THEN M.RFCEmisor ELSE M.RFCReceptor END AS RFC,
             CASE WHEN M.Origen = 'Proveedores' THEN M.RazonSocialEmisor ELSE M.RazonSocialReceptor END AS RAZONSOCIAL,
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
ORDER BY X.FECHA, X.UUID
