CREATE PROCEDURE [dbo].[RPT_USP_GetDeduccionesAuditaNET]
    @IdMaestra INT
AS
BEGIN
    SET NOCOUNT ON
    SELECT D.Clave, D.Concepto, D.ImporteGravado, D.ImporteExento,
           ISNULL(D.ImporteGravado, 0) + ISNULL(D.ImporteExento, 0) AS Importe
    FROM dbgRecibosSATDET D
    JOIN dbgRecibosSAT R ON R.ID = D.IdRecibo
    WHERE R.IdMaestra = @IdMaestra AND D.Tipo = 'D'
    ORDER BY D.Clave
END
