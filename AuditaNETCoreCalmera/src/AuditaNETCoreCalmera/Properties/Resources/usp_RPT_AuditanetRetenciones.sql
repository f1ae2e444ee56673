CREATE PROCEDURE [dbo].[usp_RPT_AuditanetRetenciones]
    @ANIO INT,
    @MES INT,
    @ORIGEN NVARCHAR(50)
AS
BEGIN
    SET NOCOUNT ON
    SELECT M.UUID, M.Serie, M.Folio, M.FechaTimbrado, M.RFCEmisor, M.RazonSocialEmisor,
           M.RFCReceptor, M.RazonSocialReceptor, M.Subtotal, M.Total,
           R.Impuesto AS IMPUESTO, R.TasaOCuota AS TASAOCUOTA, R.Importe AS IMPORTERETENIDO
    FROM Aud_IR R
    JOIN dbgMaestraSAT M ON M.ID = R.IdMaestra
    WHERE M.Anio = @ANIO AND dbo.FN_GETMONTH_NUMNAME(M.Mes) = dbo.FN_GETMONTH_NUMNAME(@MES) AND M.Origen = @ORIGEN AND M.Cancelado = 0
    ORDER BY M.FechaTimbrado, R.Impuesto
END
