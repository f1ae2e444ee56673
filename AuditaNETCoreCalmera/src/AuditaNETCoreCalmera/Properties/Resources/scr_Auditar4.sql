-- Auditoria: comprobantes del SAT contra los registrados en contabilidad (por UUID).
-- Parametros: @ANIO, @MES, @PORFECHATIMBRADO (1 mes de timbrado, 0 periodo asignado), @ORIGEN.
SELECT S.UUID, S.TipoComprobante AS TIPOCOMPROBANTE, S.Serie AS SERIE, S.Folio AS FOLIO,
       S.FechaFacturacion AS FECHAFACTURACION, S.FechaTimbrado AS FECHATIMBRADO,
       S.RFCEmisor AS RFCEMISOR, S.RazonSocialEmisor AS RAZONSOCIALEMISOR,
       S.RFCReceptor AS RFCRECEPTOR, S.RazonSocialReceptor AS RAZONSOCIALRECEPTOR, S.Moneda AS MONEDA,
       S.Total AS TOTALSAT, G.Total AS TOTALCONTABLE, S.Cancelado AS CANCELADOSAT,
       G.Anio AS ANIOCONTABLE, G.Mes AS MESCONTABLE, G.PolizaGenerada AS POLIZAGENERADA,
       CASE WHEN G.ID IS NULL THEN 'NO REGISTRADO EN CONTABILIDAD'
            WHEN S.Cancelado = 1 AND G.Cancelado = 0 THEN 'CANCELADO EN EL SAT'
            WHEN ABS(ISNULL(S.Total, 0) - ISNULL(G.Total, 0)) > 0.01 THEN 'DIFERENCIA EN TOTAL'
            ELSE 'CORRECTO' END AS ESTATUS
FROM dbgMaestraSAT S
LEFT JOIN dbgMaestra G ON G.UUID = S.UUID
WHERE S.Origen = @ORIGEN
  AND ((@PORFECHATIMBRADO = 1 AND YEAR(S.FechaTimbrado) = @ANIO AND MONTH(S.FechaTimbrado) = @MES)
    OR (@PORFECHATIMBRADO <> 1 AND S.Anio = @ANIO AND dbo.FN_GETMONTH_NUMNAME(S.Mes) = dbo.FN_GETMONTH_NUMNAME(@MES)))
ORDER BY S.FechaTimbrado, S.UUID
