CREATE PROCEDURE [dbo].[SP_Audi_ReportesPaper]
    @FHAINI NVARCHAR(20),
    @FHAFIN NVARCHAR(20),
    @CampoFecha NVARCHAR(50),
    @RFCBusqueda NVARCHAR(20),
    @UUIDBusqueda NVARCHAR(50),
    @NumRegistroBusqueda NVARCHAR(50),
    @Tipo NVARCHAR(50),
    @Usuario NVARCHAR(50),
    @TIPOUUID NVARCHAR(20),
    @TIPOREGBUS NVARCHAR(20)
AS
BEGIN
    SET NOCOUNT ON
    -- SAT documents against the SAP and B2B portal records and their payments. Empty filters are ignored.
    -- Dates yyyy-MM-dd; @CampoFecha: FechaTimbrado, FechaFacturacion or FechaPago; @Tipo: origin;
    -- @TIPOUUID: FACTURA or PAGO; @TIPOREGBUS: SAP or B2B.
    DECLARE @Ini DATE, @Fin DATE
    SET @Ini = CONVERT(DATE, ISNULL(NULLIF(@FHAINI, ''), '1900-01-01'))
    SET @Fin = CONVERT(DATE, ISNULL(NULLIF(@FHAFIN, ''), '9999-12-31'))
    SELECT M.ID, M.UUID, M.Origen, M.TipoComprobante, M.Serie, M.Folio, M.FechaFacturacion, M.FechaTimbrado,
           M.RFCEmisor, M.RazonSocialEmisor, M.RFCReceptor, M.RazonSocialReceptor, M.Moneda, M.Total,
           S.NumRegistro AS REGISTROSAP, S.Importe AS IMPORTESAP, B.NumRegistro AS REGISTROB2B, B.Estatus AS ESTATUSB2B,
           MP.UUID AS UUIDPAGO, P.FechaPago, DR.ImpPagado, DR.ImpSaldoInsoluto, @Usuario AS USUARIO
    FROM gMaestraSAT M
    LEFT JOIN TEMP_MaestraPaper S ON S.UUID = M.UUID
    LEFT JOIN TEMP_B2BPaper B ON B.UUID = M.UUID
    LEFT JOIN DocRel DR ON DR.IdDocumento = M.UUID
    LEFT JOIN PagosPago P ON P.ID = DR.IdPago
    LEFT JOIN gMaestraSAT MP ON MP.ID = P.IdMaestra
    WHERE CASE @CampoFecha WHEN 'FechaFacturacion' THEN CONVERT(DATE, M.FechaFacturacion)
                           WHEN 'FechaPago' THEN CONVERT(DATE, P.FechaPago)
                           ELSE CONVERT(DATE, M.FechaTimbrado) END BETWEEN @Ini AND @Fin
      AND (ISNULL(@Tipo, '') = '' OR M.Origen = @Tipo)
      AND (ISNULL(@RFCBusqueda, '') = '' OR M.RFCEmisor = @RFCBusqueda OR M.RFCReceptor = @RFCBusqueda)
      AND (ISNULL(@UUIDBusqueda, '') = ''
           OR (@TIPOUUID = 'PAGO' AND MP.UUID = @UUIDBusqueda)
           OR (ISNULL(@TIPOUUID, '') <> 'PAGO' AND M.UUID = @UUIDBusqueda))
      AND (ISNULL(@NumRegistroBusqueda, '') = ''
           OR (@TIPOREGBUS = 'B2B' AND B.NumRegistro = @NumRegistroBusqueda)
           OR (ISNULL(@TIPOREGBUS, '') <> 'B2B' AND S.NumRegistro = @NumRegistroBusqueda))
    ORDER BY M.FechaTimbrado, M.UUID
END
