-- Auditoria de comprobantes y recibos de nomina: SAT (@gMaestraSAT@, @gComprobanteSATENC@, @gRecibosSAT@)
-- contra contabilidad (@gMaestra@, @gComprobanteENC@, @gRecibos@).
-- Parametros: @ANIO, @MES, @PORFECHATIMBRADO (1 mes de timbrado, 0 periodo asignado), @ORIGEN.
SELECT S.UUID, S.TipoComprobante AS TIPOCOMPROBANTE, S.Serie AS SERIE, S.Folio AS FOLIO,
       S.FechaTimbrado AS FECHATIMBRADO, S.RFCEmisor AS RFCEMISOR, S.RFCReceptor AS RFCRECEPTOR,
       CS.SubTotal AS SUBTOTALSAT, CG.SubTotal AS SUBTOTALCONTABLE, S.Total AS TOTALSAT, G.Total AS TOTALCONTABLE,
       RS.TotalPercepciones AS PERCEPCIONESSAT, RG.TotalPercepciones AS PERCEPCIONESCONTABLE,
       RS.TotalDeducciones AS DEDUCCIONESSAT, RG.TotalDeducciones AS DEDUCCIONESCONTABLE,
       CASE WHEN G.ID IS NULL THEN 'NO REGISTRADO EN CONTABILIDAD'
            WHEN S.Cancelado = 1 AND G.Cancelado = 0 THEN 'CANCELADO EN EL SAT'
            WHEN ABS(ISNULL(S.Total, 0) - ISNULL(G.Total, 0)) > 0.01 THEN 'DIFERENCIA EN TOTAL'
            WHEN ABS(ISNULL(CS.SubTotal, 0) - ISNULL(CG.SubTotal, 0)) > 0.01 THEN 'DIFERENCIA EN SUBTOTAL'
            WHEN ABS(ISNULL(RS.TotalPercepciones, 0) - ISNULL(RG.TotalPercepciones, 0)) > 0.01
              OR ABS(ISNULL(RS.TotalDeducciones, 0) - ISNULL(RG.TotalDeducciones, 0)) > 0.01 THEN 'DIFERENCIA EN NOMINA'
            ELSE 'CORRECTO' END AS ESTATUS
FROM @gMaestraSAT@ S
LEFT JOIN @gMaestra@ G ON G.UUID = S.UUID
LEFT JOIN @gComprobanteSATENC@ CS ON CS.IdMaestra = S.ID
LEFT JOIN @gComprobanteENC@ CG ON CG.IdMaestra = G.ID
LEFT JOIN @gRecibosSAT@ RS ON RS.IdMaestra = S.ID
LEFT JOIN @gRecibos@ RG ON RG.IdMaestra = G.ID
WHERE S.Origen = @ORIGEN
  AND ((@PORFECHATIMBRADO = 1 AND YEAR(S.FechaTimbrado) = @ANIO AND MONTH(S.FechaTimbrado) = @MES)
    OR (@PORFECHATIMBRADO <> 1 AND S.Anio = @ANIO AND dbo.FN_GETMONTH_NUMNAME(S.Mes) = dbo.FN_GETMONTH_NUMNAME(@MES)))
ORDER BY S.FechaTimbrado, S.UUID
