CREATE PROCEDURE [dbo].[SP_BULKINSERTTOTABLES]
    @Anio INT,
    @Mes INT
AS
BEGIN
    SET NOCOUNT ON
    -- After a bulk load into the SAT master table, adds the voucher header of every
    -- document of the period that does not have one yet.
    INSERT INTO dbgComprobanteSATENC (IdMaestra, Version, Serie, Folio, Fecha, FormaPago, MetodoPago,
        Moneda, TipoCambio, SubTotal, Descuento, Total, RFCEmisor, NombreEmisor, RFCReceptor, NombreReceptor)
    SELECT M.ID, M.Version, M.Serie, M.Folio, M.FechaFacturacion, M.FormaDePago, M.MetodoDePago,
        M.Moneda, M.TipoCambio, M.Subtotal, M.Descuento, M.Total, M.RFCEmisor, M.RazonSocialEmisor,
        M.RFCReceptor, M.RazonSocialReceptor
    FROM dbgMaestraSAT M
    WHERE M.Anio = @Anio AND dbo.FN_GETMONTH_NUMNAME(M.Mes) = dbo.FN_GETMONTH_NUMNAME(@Mes)
      AND NOT EXISTS (SELECT 1 FROM dbgComprobanteSATENC C WHERE C.IdMaestra = M.ID)
    SELECT @@ROWCOUNT AS Registros
END
