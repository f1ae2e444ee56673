CREATE PROCEDURE [dbo].[RPT_USP_GetReciboAuditaNET]
    @IdMaestra INT
AS
BEGIN
    SET NOCOUNT ON
    SELECT M.ID, M.UUID, M.Serie, M.Folio, M.FechaTimbrado, M.RFCEmisor, M.RazonSocialEmisor,
           M.RFCReceptor, M.RazonSocialReceptor, M.TipoNomina, M.PeriodicidadPago, M.Total,
           R.NumEmpleado, R.Curp, R.NumSeguridadSocial, R.Departamento, R.Puesto, R.FechaPago,
           R.FechaInicialPago, R.FechaFinalPago, R.NumDiasPagados, R.TotalPercepciones,
           R.TotalDeducciones, R.TotalOtrosPagos
    FROM dbgMaestraSAT M
    JOIN dbgRecibosSAT R ON R.IdMaestra = M.ID
    WHERE M.ID = @IdMaestra
END
