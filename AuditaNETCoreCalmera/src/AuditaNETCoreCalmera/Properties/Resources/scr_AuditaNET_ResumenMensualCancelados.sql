-- Comprobantes cancelados del mes. Parametros: @ANIO, @MES, @ORIGEN, @INICIALES.
SELECT M.UUID, M.TipoComprobante AS TIPOCOMPROBANTE, M.Serie AS SERIE, M.Folio AS FOLIO,
       M.FechaFacturacion AS FECHAFACTURACION, M.FechaTimbrado AS FECHATIMBRADO,
       M.RFCEmisor AS RFCEMISOR, M.RazonSocialEmisor AS RAZONSOCIALEMISOR,
       M.RFCReceptor AS RFCRECEPTOR, M.RazonSocialReceptor AS RAZONSOCIALRECEPTOR,
       M.Moneda AS MONEDA, M.Total AS TOTAL, M.PolizaGenerada AS POLIZAGENERADA,
       M.CanceladoContabilizado AS CANCELADOCONTABILIZADO, @INICIALES AS USUARIO
FROM dbgMaestraSAT M
WHERE M.Anio = @ANIO AND dbo.FN_GETMONTH_NUMNAME(M.Mes) = dbo.FN_GETMONTH_NUMNAME(@MES) AND M.Origen = @ORIGEN AND M.Cancelado = 1
ORDER BY M.FechaTimbrado, M.UUID
