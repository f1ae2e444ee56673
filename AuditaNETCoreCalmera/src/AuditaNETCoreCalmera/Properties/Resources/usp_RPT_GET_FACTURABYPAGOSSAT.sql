CREATE PROCEDURE [dbo].[usp_RPT_GET_FACTURABYPAGOSSAT]
    @UUIDPAGO NVARCHAR(50)
AS
BEGIN
    SET NOCOUNT ON
    -- The invoices settled by one payment document.
    SELECT F.ID, DR.IdDocumento AS UUID, DR.Serie, DR.Folio, F.FechaFacturacion,
           F.RFCEmisor, F.RazonSocialEmisor, F.RFCReceptor, F.RazonSocialReceptor, F.Moneda, F.Total,
           P.FechaPago, DR.NumParcialidad, DR.ImpSaldoAnt, DR.ImpPagado, DR.ImpSaldoInsoluto
    FROM GMAESTRASAT MP
    JOIN PAGPAGSAT P ON P.IdMaestra = MP.ID
    JOIN PAGDOCRELSAT DR ON DR.IdPago = P.ID
    LEFT JOIN GMAESTRASAT F ON F.UUID = DR.IdDocumento
    WHERE MP.UUID = @UUIDPAGO
    ORDER BY P.FechaPago, DR.NumParcialidad
END
