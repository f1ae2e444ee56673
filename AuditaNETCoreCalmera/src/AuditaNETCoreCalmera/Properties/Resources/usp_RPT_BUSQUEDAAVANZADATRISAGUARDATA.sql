CREATE PROCEDURE [dbo].[usp_RPT_BUSQUEDAAVANZADATRISAGUARDATA]
    @Origen NVARCHAR(50),
    @BusquedaPor NVARCHAR(20),
    @USR NVARCHAR(50),
    @TablaVal TablaBusquedaAvanzadaGuardata READONLY
AS
BEGIN
    SET NOCOUNT ON
    -- @BusquedaPor: UUID, FOLIO, UUID CSV or FOLIO CSV. One row per listed value found (a value listed twice gives its document twice), every column of the master table.
    SELECT M.ID AS ID, M.UUID AS UUID, M.Anio AS ANIO, M.Mes AS MES, M.Origen AS ORIGEN,
           M.TipoComprobante AS TIPOCOMPROBANTE, M.Version AS VERSION, M.Serie AS SERIE, M.Folio AS FOLIO,
           M.FechaFacturacion AS FECHAFACTURACION, M.FechaTimbrado AS FECHATIMBRADO,
           M.FechaPago AS FECHAPAGO, M.FechaGeneracionPoliza AS FECHAGENERACIONPOLIZA,
           M.RFCEmisor AS RFCEMISOR, M.RazonSocialEmisor AS RAZONSOCIALEMISOR, M.RFCReceptor AS RFCRECEPTOR,
           M.RazonSocialReceptor AS RAZONSOCIALRECEPTOR, M.Moneda AS MONEDA, M.TipoCambio AS TIPOCAMBIO,
           M.Subtotal AS SUBTOTAL, M.Descuento AS DESCUENTO, M.Iva AS IVA, M.ISHPorcentaje AS ISHPORCENTAJE,
           M.ISHImporte AS ISHIMPORTE, M.Total AS TOTAL, M.MontoPago AS MONTOPAGO,
           M.FormaDePago AS FORMADEPAGO, M.MetodoDePago AS METODODEPAGO, M.TipoNomina AS TIPONOMINA,
           M.ClaveNomina AS CLAVENOMINA, M.PeriodicidadPago AS PERIODICIDADPAGO,
           M.PolizaGenerada AS POLIZAGENERADA, CONVERT(INT, M.Cancelado) AS CANCELADO,
           M.CanceladoContabilizado AS CANCELADOCONTABILIZADO, M.AcuseCancelado AS ACUSECANCELADO,
           M.AgrupacionId AS AGRUPACIONID, M.IdPDF AS IDPDF, M.IsValid AS ISVALID,
           M.Informacion AS INFORMACION, M.Observaciones1 AS OBSERVACIONES1,
           M.Observaciones2 AS OBSERVACIONES2, M.Observaciones3 AS OBSERVACIONES3,
           M.Observaciones4 AS OBSERVACIONES4, M.Observaciones5 AS OBSERVACIONES5, M.XML AS XML
    FROM dbgMaestra M
    INNER JOIN @TablaVal V ON (@BusquedaPor LIKE 'FOLIO%' AND M.Folio = LTRIM(RTRIM(V.Valor)))
        OR (@BusquedaPor NOT LIKE 'FOLIO%' AND M.UUID = LTRIM(RTRIM(V.Valor)))
    WHERE M.Origen = @Origen
    ORDER BY M.ID
END
