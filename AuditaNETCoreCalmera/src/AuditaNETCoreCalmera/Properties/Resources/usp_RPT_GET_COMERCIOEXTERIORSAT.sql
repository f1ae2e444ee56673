CREATE PROCEDURE [dbo].[usp_RPT_GET_COMERCIOEXTERIORSAT]
    @FHAINI DATETIME,
    @FHAFIN DATETIME,
    @ORIGEN NVARCHAR(50)
AS
BEGIN
    SET NOCOUNT ON
    SELECT M.UUID, M.Serie, M.Folio, M.FechaFacturacion, M.RFCReceptor, M.RazonSocialReceptor,
           M.Moneda, M.Total, C.TipoOperacion, C.ClaveDePedimento, C.Incoterm, C.TipoCambioUSD,
           C.TotalUSD, D.NoIdentificacion, D.FraccionArancelaria, D.CantidadAduana,
           D.UnidadAduana, D.ValorUnitarioAduana, D.ValorDolares
    FROM dbCOMEXT C
    JOIN dbgMaestraSAT M ON M.ID = C.IdMaestra
    LEFT JOIN dbMERC D ON D.IdComercioExterior = C.ID
    WHERE M.Origen = @ORIGEN
      AND M.FechaFacturacion >= @FHAINI AND M.FechaFacturacion < DATEADD(DAY, 1, @FHAFIN)
    ORDER BY M.FechaFacturacion, M.UUID
END
