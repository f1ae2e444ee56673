-- Comparativo entre dos periodos de los ingresos vigentes de clientes, por RFC (en moneda nacional).
-- Parametros: @pInit1, @pFin1, @pInit2, @pFin2.
SELECT X.rfcreceptorsat AS RFC, MAX(X.rfcreceptorsat_nombre) AS NOMBRE,
       SUM(CASE WHEN X.FECHA >= @pInit1 AND X.FECHA < DATEADD(DAY, 1, @pFin1) THEN X.TOTAL ELSE 0.0 END) AS PERIODO1,
       SUM(CASE WHEN X.FECHA >= @pInit2 AND X.FECHA < DATEADD(DAY, 1, @pFin2) THEN X.TOTAL ELSE 0.0 END) AS PERIODO2,
       SUM(CASE WHEN X.FECHA >= @pInit2 AND X.FECHA < DATEADD(DAY, 1, @pFin2) THEN X.TOTAL ELSE 0.0 END)
     - SUM(CASE WHEN X.FECHA >= @pInit1 AND X.FECHA < DATEADD(DAY, 1, @pFin1) THEN X.TOTAL ELSE 0.0 END) AS DIFERENCIA
FROM (SELECT C.RFCReceptor AS RFCReceptorSAT, C.NombreReceptor AS RFCReceptorSAT_Nombre,
             C.RFCEmisor AS RFCEmisorSAT, C.NombreEmisor AS RFCEmisorSAT_Nombre, C.Fecha AS FECHA,
             ISNULL(C.Total, 0) * ISNULL(NULLIF(C.TipoCambio, 0), 1) AS TOTAL
      FROM @ComprobanteENC C
      JOIN dbgMaestraSAT M ON M.ID = C.IdMaestra
      WHERE M.Origen = 'clientes' AND M.TipoComprobante = 'Ingreso' AND M.Cancelado = 0) X
GROUP BY X.rfcreceptorsat
ORDER BY PERIODO2 DESC
