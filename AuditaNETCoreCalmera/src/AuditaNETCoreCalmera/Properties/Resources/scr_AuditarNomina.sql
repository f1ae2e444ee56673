-- Auditoria de recibos de nomina del SAT: neto del recibo contra el total del comprobante.
-- Parametros: @FINI, @FFIN (fecha de pago).
SELECT C.Serie AS SERIE, C.Folio AS FOLIO, C.Fecha AS FECHA, C.RFCEmisor AS RFCEMISOR,
       C.RFCReceptor AS RFCEMPLEADO, C.NombreReceptor AS EMPLEADO, R.NumEmpleado AS NUMEMPLEADO,
       R.Curp AS CURP, R.Departamento AS DEPARTAMENTO, R.FechaPago AS FECHAPAGO,
       R.FechaInicialPago AS FECHAINICIALPAGO, R.FechaFinalPago AS FECHAFINALPAGO, R.NumDiasPagados AS DIASPAGADOS,
       R.TotalPercepciones AS PERCEPCIONES, R.TotalOtrosPagos AS OTROSPAGOS, R.TotalDeducciones AS DEDUCCIONES,
       ISNULL(R.TotalPercepciones, 0) + ISNULL(R.TotalOtrosPagos, 0) - ISNULL(R.TotalDeducciones, 0) AS NETO,
       C.Total AS TOTALCOMPROBANTE,
       CASE WHEN ABS(ISNULL(R.TotalPercepciones, 0) + ISNULL(R.TotalOtrosPagos, 0) - ISNULL(R.TotalDeducciones, 0) - ISNULL(C.Total, 0)) > 0.01
            THEN 'DIFERENCIA' ELSE 'CORRECTO' END AS ESTATUS
FROM @gRecibosSAT@ R
JOIN @gComprobanteSATENC@ C ON C.IdMaestra = R.IdMaestra
WHERE R.FechaPago >= @FINI AND R.FechaPago < DATEADD(DAY, 1, @FFIN)
ORDER BY R.FechaPago, R.NumEmpleado
