-- Auditoria en ambos sentidos entre @gMaestraSAT@ (SAT) y @gMaestra@ (contabilidad) en un rango de fechas.
-- Parametros: @FINI, @FFIN, @PORFECHATIMBRADO (1 fecha de timbrado, 0 fecha de facturacion), @ORIGEN.
SELECT 'SAT' AS FUENTE, S.UUID, S.TipoComprobante AS TIPOCOMPROBANTE, S.Serie AS SERIE, S.Folio AS FOLIO,
       CASE WHEN @PORFECHATIMBRADO = 1 THEN S.FechaTimbrado ELSE S.FechaFacturacion END AS FECHA,
       S.RFCEmisor AS RFCEMISOR, S.RFCReceptor AS RFCRECEPTOR, S.Total AS TOTALSAT, G.Total AS TOTALCONTABLE,
       CASE WHEN G.ID IS NULL THEN 'NO REGISTRADO EN CONTABILIDAD'
            WHEN S.Cancelado = 1 AND G.Cancelado = 0 THEN 'CANCELADO EN EL SAT'
            WHEN ABS(ISNULL(S.Total, 0) - ISNULL(G.Total, 0)) > 0.01 THEN 'DIFERENCIA EN TOTAL'
            ELSE 'CORRECTO' END AS ESTATUS
FROM @gMaestraSAT@ S
LEFT JOIN @gMaestra@ G ON G.UUID = S.UUID
WHERE S.Origen = @ORIGEN
  AND (CASE WHEN @PORFECHATIMBRADO = 1 THEN S.FechaTimbrado ELSE S.FechaFacturacion END) >= @FINI
  AND (CASE WHEN @PORFECHATIMBRADO = 1 THEN S.FechaTimbrado ELSE S.FechaFacturacion END) < DATEADD(DAY, 1, @FFIN)
UNION ALL
SELECT 'CONTABILIDAD', G.UUID, G.TipoComprobante, G.Serie, G.Folio,
       CASE WHEN @PORFECHATIMBRADO = 1 THEN G.FechaTimbrado ELSE G.FechaFacturacion END,
       G.RFCEmisor, G.RFCReceptor, NULL, G.Total, 'NO EXISTE EN EL SAT'
FROM @gMaestra@ G
WHERE G.Origen = @ORIGEN
  AND (CASE WHEN @PORFECHATIMBRADO = 1 THEN G.FechaTimbrado ELSE G.FechaFacturacion END) >= @FINI
  AND (CASE WHEN @PORFECHATIMBRADO = 1 THEN G.FechaTimbrado ELSE G.FechaFacturacion END) < DATEADD(DAY, 1, @FFIN)
  AND NOT EXISTS (SELECT 1 FROM @gMaestraSAT@ S WHERE S.UUID = G.UUID)
ORDER BY FECHA, UUID
