-- Comprobantes del SAT con sus conceptos y, para los de pago, los datos del pago.
-- Parametros: @FHAINI, @FHAFIN (fecha de facturacion), @ORIGEN, @TIPO, @RFC_EMISOR y @RFC_RECEPTOR (opcionales).
SELECT M.UUID, M.Origen AS ORIGEN, M.TipoComprobante AS TIPOCOMPROBANTE, C.Serie AS SERIE, C.Folio AS FOLIO,
       C.Fecha AS FECHA, M.FechaTimbrado AS FECHATIMBRADO, C.RFCEmisor AS RFCEMISOR, C.NombreEmisor AS NOMBREEMISOR,
       C.RFCReceptor AS RFCRECEPTOR, C.NombreReceptor AS NOMBRERECEPTOR, C.FormaPago AS FORMAPAGO,
       C.MetodoPago AS METODOPAGO, C.Moneda AS MONEDA, C.TipoCambio AS TIPOCAMBIO, C.SubTotal AS SUBTOTAL,
       C.Descuento AS DESCUENTO, C.Total AS TOTAL, D.ClaveProdServ AS CLAVEPRODSERV, D.Descripcion AS DESCRIPCION,
       D.Cantidad AS CANTIDAD, D.Unidad AS UNIDAD, D.ValorUnitario AS VALORUNITARIO, D.Importe AS IMPORTE,
       P.FechaPago AS FECHAPAGO, P.Monto AS MONTOPAGO, M.Cancelado AS CANCELADO
FROM GMAESTRASAT M
JOIN GCOMPROBANTESATENC C ON C.IdMaestra = M.ID
LEFT JOIN GCOMPROBANTESATDET D ON D.IdComprobante = C.ID
LEFT JOIN COMPLEMENTOSPAGOSPAGOSAT P ON P.IdMaestra = M.ID
WHERE M.FechaFacturacion >= @FHAINI AND M.FechaFacturacion < DATEADD(DAY, 1, @FHAFIN)
  AND M.Origen = @ORIGEN AND M.TipoComprobante = @TIPO
  AND (ISNULL(@RFC_EMISOR, '') = '' OR M.RFCEmisor = @RFC_EMISOR)
  AND (ISNULL(@RFC_RECEPTOR, '') = '' OR M.RFCReceptor = @RFC_RECEPTOR)
ORDER BY C.Fecha, M.UUID, D.ID
