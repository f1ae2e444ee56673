CREATE PROCEDURE [dbo].[usp_RPT_GET_PAGOSSAT]
    @FHAINI DATETIME,
    @FHAFIN DATETIME,
    @ORIGEN NVARCHAR(50)
AS
BEGIN
    SET NOCOUNT ON
    -- Payment documents of the range with the invoices each payment settles.
    SELECT MP.UUID AS UUIDPAGO, MP.Serie AS SERIEPAGO, MP.Folio AS FOLIOPAGO,
           MP.RFCEmisor, MP.RazonSocialEmisor, MP.RFCReceptor, MP.RazonSocialReceptor,
           P.FechaPago, P.FormaDePagoP, P.MonedaP, P.TipoCambioP, P.Monto, P.NumOperacion,
           DR.IdDocumento AS UUIDFACTURA, DR.Serie, DR.Folio, DR.NumParcialidad,
           DR.ImpSaldoAnt, DR.ImpPagado, DR.ImpSaldoInsoluto
    FROM PAGPAGSAT P
    JOIN gMaestraSAT MP ON MP.ID = P.IdMaestra
    LEFT JOIN PAGDOCRELSAT DR ON DR.IdPago = P.ID
    WHERE MP.Origen = @ORIGEN AND MP.Cancelado = 0
      AND P.FechaPago >= @FHAINI AND P.FechaPago < DATEADD(DAY, 1, @FHAFIN)
    ORDER BY P.FechaPago, MP.UUID
END
