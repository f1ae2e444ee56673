-- Esquema de la base de datos del proyecto (T-SQL). Crea lo que el programa lee y no crea por
-- si mismo: el catalogo de libros de la plataforma (DBCONF_BLOQ), reportes y
-- sus preguntas, archivos adjuntos, ayudas, cubos y las tablas de documentos de los satelites.
-- Lo corre el sustituto de SQL Server al iniciar (--script), o sqlcmd -i contra un servidor real.
-- Solo crea la primera vez: si el catalogo ya existe no hace nada.
IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'DBCONF_BLOQ')
BEGIN
    -- Catalogo de libros: nombre del libro, tablas de encabezado y detalle, folio actual
    CREATE TABLE DBCONF_BLOQ (
        CVE_BLOQ INT NOT NULL PRIMARY KEY,
        NOM_BLOQ NVARCHAR(100) NOT NULL,
        DES_BLOQ NVARCHAR(250) NULL,
        ENSAMBLADO NVARCHAR(100) NULL,
        TAB_ENC NVARCHAR(100) NULL,
        TAB_DET NVARCHAR(100) NULL,
        FOL_ACT INT NOT NULL DEFAULT 0)

    CREATE TABLE dbCONF_REPORTES (
        ID INT IDENTITY(1,1) PRIMARY KEY,
        NOMBRE NVARCHAR(200) NOT NULL,
        DESCRIPCION NVARCHAR(500) NULL,
        TIPO INT NOT NULL,
        SQLSTATEMENT NVARCHAR(MAX) NULL,
        ACTUALIZARPORCHK BIT NOT NULL DEFAULT 1,
        PROGRAMA NVARCHAR(50) NULL)

    CREATE TABLE dbCONF_REPORTES_PREG (
        ID INT IDENTITY(1,1) PRIMARY KEY,
        ID_REPORTE INT NOT NULL,
        ORDEN INT NOT NULL,
        FILTERNAME NVARCHAR(100) NULL,
        FILTERPROMPT NVARCHAR(200) NULL,
        FIELDTYPE NVARCHAR(20) NULL,
        COMPAREOPERATOR NVARCHAR(10) NULL,
        OBLIGATORIO BIT NOT NULL DEFAULT 0,
        HELPID INT NOT NULL DEFAULT 0)

    CREATE TABLE dbFILE_ATTACH (
        ID INT IDENTITY(1,1) PRIMARY KEY,
        PROGRAMSEC NVARCHAR(100) NOT NULL,
        IDSEC INT NOT NULL,
        ATTACHDATE DATETIME NULL,
        FILENAME NVARCHAR(260) NULL,
        CONTENTTYPE NVARCHAR(50) NULL,
        FILEDATA VARBINARY(MAX) NULL)

    CREATE TABLE dbTAB_EST (
        ID INT IDENTITY(1,1) PRIMARY KEY,
        CODE NVARCHAR(50) NULL,
        DESCRIPTION NVARCHAR(200) NULL,
        TABLENAME NVARCHAR(100) NULL,
        FIELD1 NVARCHAR(100) NULL,
        FIELD2 NVARCHAR(100) NULL,
        HEADER1 NVARCHAR(100) NULL,
        HEADER2 NVARCHAR(100) NULL)

    CREATE TABLE dbOLAP_CUBES (
        ID INT IDENTITY(1,1) PRIMARY KEY,
        NAME NVARCHAR(200) NOT NULL,
        DESCRIPTION NVARCHAR(500) NULL,
        REPORTSOURCEID INT NOT NULL DEFAULT 0,
        ALLOWEXPORTEXCEL BIT NOT NULL DEFAULT 0,
        ALLOWPRINTPREVIEW BIT NOT NULL DEFAULT 0)

    -- Libros de los satelites (Guardata y AuditaNET/SAT)
    INSERT INTO DBCONF_BLOQ (CVE_BLOQ, NOM_BLOQ, DES_BLOQ, ENSAMBLADO, TAB_ENC, TAB_DET, FOL_ACT) VALUES
        (1, 'gMaestra', 'Maestra de comprobantes', 'Guardata', 'dbgMaestra', 'dbgMaestra_DET', 0),
        (2, 'gMaestraSAT', 'Maestra de comprobantes del SAT', 'AuditaNET', 'dbgMaestraSAT', 'dbgMaestraSAT_DET', 0),
        (3, 'gComprobanteENC', 'Comprobantes', 'Guardata', 'dbgComprobanteENC', 'dbgComprobanteDET', 0),
        (4, 'gComprobanteSATENC', 'Comprobantes del SAT', 'AuditaNET', 'dbgComprobanteSATENC', 'dbgComprobanteSATDET', 0),
        (5, 'gRecibos', 'Recibos de nomina', 'Guardata', 'dbgRecibos', 'dbgRecibosDET', 0),
        (6, 'gRecibosSAT', 'Recibos de nomina del SAT', 'AuditaNET', 'dbgRecibosSAT', 'dbgRecibosSATDET', 0),
        (7, 'gOrigen', 'Origenes de los comprobantes', 'Guardata', 'dbgOrigen', 'dbgOrigen_DET', 0),
        (8, 'gTipoComprobante', 'Tipos de comprobante', 'Guardata', 'dbgTipoComprobante', 'dbgTipoComprobante_DET', 0),
        (9, 'gGeneralConfig', 'Configuracion general', 'Guardata', 'dbgGeneralConfig', 'dbgGeneralConfig_DET', 0),
        (10, 'eFact_QRCode', 'Codigos QR de los comprobantes', 'AuditaNET', 'dbeFact_QRCode', 'dbeFact_QRCode_DET', 0),
        (11, 'ComplementosPagosPagoSAT', 'Pagos del complemento de pagos', 'AuditaNET', 'dbComplementosPagosPagoSAT', 'dbComplementosPagosPagoSAT_DET', 0),
        (12, 'ComplementosPagosDoctoRelacionadoSAT', 'Documentos relacionados de los pagos', 'AuditaNET', 'dbComplementosPagosDoctoRelacionadoSAT', 'dbComplementosPagosDoctoRelacionadoSAT_DET', 0),
        (13, 'ComercioExteriorSAT', 'Complemento de comercio exterior', 'AuditaNET', 'dbComercioExteriorSAT', 'dbComercioExteriorSAT_DET', 0),
        (14, 'ComercioExteriorMercanciaSAT', 'Mercancias de comercio exterior', 'AuditaNET', 'dbComercioExteriorMercanciaSAT', 'dbComercioExteriorMercanciaSAT_DET', 0),
        (15, 'Aud_ImpuestosRetenciones', 'Impuestos retenidos', 'AuditaNET', 'dbAud_ImpuestosRetenciones', 'dbAud_ImpuestosRetenciones_DET', 0),
        (16, 'MaestraSAP', 'Documentos de SAP', 'AuditaNET', 'dbMaestraSAP', 'dbMaestraSAP_DET', 0),
        (17, 'MaestraB2B', 'Documentos del portal B2B', 'AuditaNET', 'dbMaestraB2B', 'dbMaestraB2B_DET', 0),
        (18, 'gMaestraObservaciones', 'Observaciones de los documentos', 'AuditaNET', 'dbgMaestraObservaciones', 'dbgMaestraObservaciones_DET', 0),
        (19, 'TablaCalmera', 'Polizas importadas de Calmera', 'AuditaNET', 'dbTablaCalmera', 'dbTablaCalmera_DET', 0),
        (20, 'gGeneralConfigSAT', 'Configuracion general de AuditaNET', 'AuditaNET', 'dbgGeneralConfigSAT', 'dbgGeneralConfigSAT_DET', 0),
        (21, 'gAgrupaciones', 'Agrupaciones', 'Guardata', 'dbgAgrupaciones', 'dbgAgrupaciones_DET', 0),
        (22, 'gAgrupacionesSAT', 'Agrupaciones del SAT', 'AuditaNET', 'dbgAgrupacionesSAT', 'dbgAgrupacionesSAT_DET', 0),
        (23, 'gGruposNombres', 'Grupos de documentos', 'Guardata', 'dbgGruposNombres', 'dbgGruposNombres_DET', 0),
        (24, 'gGruposNombresSAT', 'Grupos de documentos del SAT', 'AuditaNET', 'dbgGruposNombresSAT', 'dbgGruposNombresSAT_DET', 0),
        (25, 'gGruposComprobantes', 'Documentos de los grupos', 'Guardata', 'dbgGruposComprobantes', 'dbgGruposComprobantes_DET', 0),
        (26, 'gGruposComprobantesSAT', 'Documentos de los grupos del SAT', 'AuditaNET', 'dbgGruposComprobantesSAT', 'dbgGruposComprobantesSAT_DET', 0),
        (27, 'gBitacora', 'Bitacora de procesos', 'Guardata', 'dbgBitacora', 'dbgBitacora_DET', 0),
        (28, 'gBitacoraSAT', 'Bitacora de procesos del SAT', 'AuditaNET', 'dbgBitacoraSAT', 'dbgBitacoraSAT_DET', 0)

    -- Documentos de los satelites: la maestra (un renglon por CFDI), comprobantes y recibos de nomina
    CREATE TABLE dbgMaestra (
        ID INT IDENTITY(1,1) PRIMARY KEY, UUID NVARCHAR(50) NULL, Anio INT NULL, Mes NVARCHAR(20) NULL, Origen NVARCHAR(50) NULL,
        TipoComprobante NVARCHAR(20) NULL, Version NVARCHAR(10) NULL, Serie NVARCHAR(50) NULL, Folio NVARCHAR(50) NULL,
        FechaFacturacion DATETIME NULL, FechaTimbrado DATETIME NULL, FechaPago DATETIME NULL, FechaGeneracionPoliza DATETIME NULL,
        RFCEmisor NVARCHAR(20) NULL, RazonSocialEmisor NVARCHAR(250) NULL, RFCReceptor NVARCHAR(20) NULL, RazonSocialReceptor NVARCHAR(250) NULL,
        Moneda NVARCHAR(10) NULL, TipoCambio FLOAT NULL, Subtotal FLOAT NULL, Descuento FLOAT NULL, Iva FLOAT NULL,
        ISHPorcentaje FLOAT NULL, ISHImporte FLOAT NULL, Total FLOAT NULL, MontoPago FLOAT NULL, FormaDePago NVARCHAR(50) NULL,
        MetodoDePago NVARCHAR(50) NULL, TipoNomina NVARCHAR(10) NULL, ClaveNomina NVARCHAR(50) NULL, PeriodicidadPago NVARCHAR(50) NULL,
        PolizaGenerada BIT NOT NULL DEFAULT 0, Cancelado BIT NOT NULL DEFAULT 0, CanceladoContabilizado BIT NOT NULL DEFAULT 0,
        AcuseCancelado NVARCHAR(MAX) NULL, AgrupacionId INT NULL, IdPDF INT NULL, IsValid BIT NOT NULL DEFAULT 1,
        Informacion NVARCHAR(250) NULL, Observaciones1 NVARCHAR(250) NULL, Observaciones2 NVARCHAR(250) NULL,
        Observaciones3 NVARCHAR(250) NULL, Observaciones4 NVARCHAR(250) NULL, Observaciones5 NVARCHAR(250) NULL, XML NVARCHAR(MAX) NULL)
    CREATE TABLE dbgMaestraSAT (
        ID INT IDENTITY(1,1) PRIMARY KEY, UUID NVARCHAR(50) NULL, Anio INT NULL, Mes NVARCHAR(20) NULL, Origen NVARCHAR(50) NULL,
        TipoComprobante NVARCHAR(20) NULL, Version NVARCHAR(10) NULL, Serie NVARCHAR(50) NULL, Folio NVARCHAR(50) NULL,
        FechaFacturacion DATETIME NULL, FechaTimbrado DATETIME NULL, FechaPago DATETIME NULL, FechaGeneracionPoliza DATETIME NULL,
        RFCEmisor NVARCHAR(20) NULL, RazonSocialEmisor NVARCHAR(250) NULL, RFCReceptor NVARCHAR(20) NULL, RazonSocialReceptor NVARCHAR(250) NULL,
        Moneda NVARCHAR(10) NULL, TipoCambio FLOAT NULL, Subtotal FLOAT NULL, Descuento FLOAT NULL, Iva FLOAT NULL,
        ISHPorcentaje FLOAT NULL, ISHImporte FLOAT NULL, Total FLOAT NULL, MontoPago FLOAT NULL, FormaDePago NVARCHAR(50) NULL,
        MetodoDePago NVARCHAR(50) NULL, TipoNomina NVARCHAR(10) NULL, ClaveNomina NVARCHAR(50) NULL, PeriodicidadPago NVARCHAR(50) NULL,
        PolizaGenerada BIT NOT NULL DEFAULT 0, Cancelado BIT NOT NULL DEFAULT 0, CanceladoContabilizado BIT NOT NULL DEFAULT 0,
        AcuseCancelado NVARCHAR(MAX) NULL, AgrupacionId INT NULL, IdPDF INT NULL, IsValid BIT NOT NULL DEFAULT 1,
        Informacion NVARCHAR(250) NULL, Observaciones1 NVARCHAR(250) NULL, Observaciones2 NVARCHAR(250) NULL,
        Observaciones3 NVARCHAR(250) NULL, Observaciones4 NVARCHAR(250) NULL, Observaciones5 NVARCHAR(250) NULL, XML NVARCHAR(MAX) NULL)
    CREATE TABLE dbgComprobanteENC (
        ID INT IDENTITY(1,1) PRIMARY KEY, IdMaestra INT NOT NULL, Version NVARCHAR(10) NULL, Serie NVARCHAR(50) NULL,
        Folio NVARCHAR(50) NULL, Fecha DATETIME NULL, FormaPago NVARCHAR(50) NULL, MetodoPago NVARCHAR(50) NULL, Moneda NVARCHAR(10) NULL,
        TipoCambio FLOAT NULL, SubTotal FLOAT NULL, Descuento FLOAT NULL, Total FLOAT NULL, RFCEmisor NVARCHAR(20) NULL,
        NombreEmisor NVARCHAR(250) NULL, RFCReceptor NVARCHAR(20) NULL, NombreReceptor NVARCHAR(250) NULL, SelloCFD NVARCHAR(MAX) NULL)
    CREATE TABLE dbgComprobanteSATENC (
        ID INT IDENTITY(1,1) PRIMARY KEY, IdMaestra INT NOT NULL, Version NVARCHAR(10) NULL, Serie NVARCHAR(50) NULL,
        Folio NVARCHAR(50) NULL, Fecha DATETIME NULL, FormaPago NVARCHAR(50) NULL, MetodoPago NVARCHAR(50) NULL, Moneda NVARCHAR(10) NULL,
        TipoCambio FLOAT NULL, SubTotal FLOAT NULL, Descuento FLOAT NULL, Total FLOAT NULL, RFCEmisor NVARCHAR(20) NULL,
        NombreEmisor NVARCHAR(250) NULL, RFCReceptor NVARCHAR(20) NULL, NombreReceptor NVARCHAR(250) NULL, SelloCFD NVARCHAR(MAX) NULL)
    CREATE TABLE dbgComprobanteDET (
        ID INT IDENTITY(1,1) PRIMARY KEY, IdComprobante INT NOT NULL, ClaveProdServ NVARCHAR(20) NULL, Cantidad FLOAT NULL,
        Unidad NVARCHAR(50) NULL, Descripcion NVARCHAR(1000) NULL, ValorUnitario FLOAT NULL, Importe FLOAT NULL)
    CREATE TABLE dbgComprobanteSATDET (
        ID INT IDENTITY(1,1) PRIMARY KEY, IdComprobante INT NOT NULL, ClaveProdServ NVARCHAR(20) NULL, Cantidad FLOAT NULL,
        Unidad NVARCHAR(50) NULL, Descripcion NVARCHAR(1000) NULL, ValorUnitario FLOAT NULL, Importe FLOAT NULL)
    CREATE TABLE dbgRecibos (
        ID INT IDENTITY(1,1) PRIMARY KEY, IdMaestra INT NOT NULL, NumEmpleado NVARCHAR(20) NULL, Curp NVARCHAR(20) NULL,
        NumSeguridadSocial NVARCHAR(20) NULL, Departamento NVARCHAR(100) NULL, Puesto NVARCHAR(100) NULL, FechaPago DATETIME NULL,
        FechaInicialPago DATETIME NULL, FechaFinalPago DATETIME NULL, NumDiasPagados FLOAT NULL, TotalPercepciones FLOAT NULL,
        TotalDeducciones FLOAT NULL, TotalOtrosPagos FLOAT NULL)
    CREATE TABLE dbgRecibosSAT (
        ID INT IDENTITY(1,1) PRIMARY KEY, IdMaestra INT NOT NULL, NumEmpleado NVARCHAR(20) NULL, Curp NVARCHAR(20) NULL,
        NumSeguridadSocial NVARCHAR(20) NULL, Departamento NVARCHAR(100) NULL, Puesto NVARCHAR(100) NULL, FechaPago DATETIME NULL,
        FechaInicialPago DATETIME NULL, FechaFinalPago DATETIME NULL, NumDiasPagados FLOAT NULL, TotalPercepciones FLOAT NULL,
        TotalDeducciones FLOAT NULL, TotalOtrosPagos FLOAT NULL)
    -- Tipo: P percepcion, D deduccion, O otro pago
    CREATE TABLE dbgRecibosDET (
        ID INT IDENTITY(1,1) PRIMARY KEY, IdRecibo INT NOT NULL, Tipo NVARCHAR(1) NOT NULL, Clave NVARCHAR(20) NULL,
        Concepto NVARCHAR(250) NULL, ImporteGravado FLOAT NULL, ImporteExento FLOAT NULL)
    CREATE TABLE dbgRecibosSATDET (
        ID INT IDENTITY(1,1) PRIMARY KEY, IdRecibo INT NOT NULL, Tipo NVARCHAR(1) NOT NULL, Clave NVARCHAR(20) NULL,
        Concepto NVARCHAR(250) NULL, ImporteGravado FLOAT NULL, ImporteExento FLOAT NULL)
    CREATE TABLE dbeFact_QRCode (ID INT IDENTITY(1,1) PRIMARY KEY, IdLibro INT NOT NULL, IdDocumento INT NOT NULL, QRCode VARBINARY(MAX) NULL)

    -- Libros que leen los reportes y procedimientos por omision
    -- Configuracion general de cada satelite (un renglon)
    CREATE TABLE dbgGeneralConfig (ID INT IDENTITY(1,1) PRIMARY KEY, TipoFecha NVARCHAR(50) NULL, IDProyEspirit NVARCHAR(20) NULL,
        ExportNameFormat NVARCHAR(100) NULL, ImportarEspirit BIT NOT NULL DEFAULT 0, MostrarImpuestos BIT NOT NULL DEFAULT 0,
        MostrarImpuestosDet BIT NOT NULL DEFAULT 0, MostrarImpuestosSum BIT NOT NULL DEFAULT 0, TipoMigracion INT NOT NULL DEFAULT 0)
    CREATE TABLE dbgGeneralConfigSAT (ID INT IDENTITY(1,1) PRIMARY KEY, TipoFecha NVARCHAR(50) NULL, IDProyEspirit NVARCHAR(20) NULL,
        ExportNameFormat NVARCHAR(100) NULL, ImportarEspirit BIT NOT NULL DEFAULT 0, MostrarImpuestos BIT NOT NULL DEFAULT 0,
        MostrarImpuestosDet BIT NOT NULL DEFAULT 0, MostrarImpuestosSum BIT NOT NULL DEFAULT 0, TipoMigracion INT NOT NULL DEFAULT 0)
    INSERT INTO dbgGeneralConfig (TipoFecha, ExportNameFormat) VALUES (N'Fecha de Timbrado', 'SERIEFOLIO')
    INSERT INTO dbgGeneralConfigSAT (TipoFecha, ExportNameFormat) VALUES (N'Fecha de Timbrado', 'UUID')

    -- Agrupaciones, grupos de documentos y bitacora de cada satelite
    CREATE TABLE dbgAgrupaciones (ID INT IDENTITY(1,1) PRIMARY KEY, Nombre NVARCHAR(100) NOT NULL, Descripcion NVARCHAR(250) NULL)
    CREATE TABLE dbgAgrupacionesSAT (ID INT IDENTITY(1,1) PRIMARY KEY, Nombre NVARCHAR(100) NOT NULL, Descripcion NVARCHAR(250) NULL)
    CREATE TABLE dbgGruposNombres (ID INT IDENTITY(1,1) PRIMARY KEY, Nombre NVARCHAR(100) NOT NULL, Fecha DATETIME NOT NULL, Usuario NVARCHAR(50) NULL)
    CREATE TABLE dbgGruposNombresSAT (ID INT IDENTITY(1,1) PRIMARY KEY, Nombre NVARCHAR(100) NOT NULL, Fecha DATETIME NOT NULL, Usuario NVARCHAR(50) NULL)
    CREATE TABLE dbgGruposComprobantes (ID INT IDENTITY(1,1) PRIMARY KEY, IdGrupo INT NOT NULL, IdMaestra INT NOT NULL)
    CREATE TABLE dbgGruposComprobantesSAT (ID INT IDENTITY(1,1) PRIMARY KEY, IdGrupo INT NOT NULL, IdMaestra INT NOT NULL)
    CREATE TABLE dbgBitacora (ID INT IDENTITY(1,1) PRIMARY KEY, Fecha DATETIME NOT NULL, Usuario NVARCHAR(50) NULL, Proceso NVARCHAR(100) NULL,
        Archivo NVARCHAR(260) NULL, Ruta NVARCHAR(260) NULL, Registros INT NULL, Resultado NVARCHAR(250) NULL, Tipo NVARCHAR(50) NULL, Observaciones NVARCHAR(1000) NULL)
    CREATE TABLE dbgBitacoraSAT (ID INT IDENTITY(1,1) PRIMARY KEY, Fecha DATETIME NOT NULL, Usuario NVARCHAR(50) NULL, Proceso NVARCHAR(100) NULL,
        Archivo NVARCHAR(260) NULL, Ruta NVARCHAR(260) NULL, Registros INT NULL, Resultado NVARCHAR(250) NULL, Tipo NVARCHAR(50) NULL, Observaciones NVARCHAR(1000) NULL)

    -- Plataforma: permisos de los usuarios por satelite, anexos instalados y variables de sesion
    CREATE TABLE dbPERMISOS (ID INT IDENTITY(1,1) PRIMARY KEY, USUARIO NVARCHAR(50) NOT NULL, SATELITE NVARCHAR(50) NOT NULL, INDICE INT NOT NULL, PERMITIDO BIT NOT NULL)
    CREATE TABLE dbAPPEXT_ASSEMBLY (ID INT IDENTITY(1,1) PRIMARY KEY, NOMBRE NVARCHAR(100) NOT NULL)
    CREATE TABLE dbSESS_VARS (SESION NVARCHAR(50) NOT NULL, NOMBRE NVARCHAR(100) NOT NULL, VALOR NVARCHAR(1000) NULL)

    -- Formatos de impresion de los documentos: reciben la lista de IDs en @gMaestraIds
    -- (un reporte sin PROGRAMA es de todos los programas)
    INSERT INTO dbCONF_REPORTES (NOMBRE, DESCRIPCION, TIPO, SQLSTATEMENT, ACTUALIZARPORCHK, PROGRAMA) VALUES
        ('GetComprobantesSAT', N'Formato de impresión de comprobantes del SAT', 1, 'SELECT * FROM dbgMaestraSAT WHERE CHARINDEX('','' + CONVERT(VARCHAR(20), ID) + '','', '','' + @gMaestraIds + '','') > 0', 1, 'AuditaNET'),
        ('GetRecibosSAT', N'Formato de impresión de recibos de nómina del SAT', 1, 'SELECT * FROM dbgMaestraSAT WHERE CHARINDEX('','' + CONVERT(VARCHAR(20), ID) + '','', '','' + @gMaestraIds + '','') > 0', 1, 'AuditaNET'),
        ('GetComprobantes', N'Formato de impresión de comprobantes', 1, 'SELECT * FROM dbgMaestra WHERE CHARINDEX('','' + CONVERT(VARCHAR(20), ID) + '','', '','' + @gMaestraIds + '','') > 0', 1, 'Guardata'),
        ('GetRecibos', N'Formato de impresión de recibos de nómina', 1, 'SELECT * FROM dbgMaestra WHERE CHARINDEX('','' + CONVERT(VARCHAR(20), ID) + '','', '','' + @gMaestraIds + '','') > 0', 1, 'Guardata')
    INSERT INTO dbCONF_REPORTES_PREG (ID_REPORTE, ORDEN, FILTERNAME, FILTERPROMPT, FIELDTYPE, COMPAREOPERATOR, OBLIGATORIO, HELPID)
        SELECT ID, 1, '@gMaestraIds', 'Documentos', 'TEXTO', '=', 1, 0 FROM dbCONF_REPORTES
    INSERT INTO dbFILE_ATTACH (PROGRAMSEC, IDSEC, ATTACHDATE, FILENAME, FILEDATA)
        SELECT 'dbCONF_REPORTES', ID, GETDATE(), NOMBRE + '.rpt', 0x FROM dbCONF_REPORTES
    CREATE TABLE dbComplementosPagosPagoSAT (ID INT IDENTITY(1,1) PRIMARY KEY, IdMaestra INT NULL, FechaPago DATETIME NULL, FormaDePagoP NVARCHAR(50) NULL,
        MonedaP NVARCHAR(10) NULL, TipoCambioP FLOAT NULL, Monto FLOAT NULL, NumOperacion NVARCHAR(100) NULL)
    CREATE TABLE dbComplementosPagosDoctoRelacionadoSAT (ID INT IDENTITY(1,1) PRIMARY KEY, IdPago INT NULL, IdDocumento NVARCHAR(50) NULL, IdFactura INT NULL,
        Serie NVARCHAR(50) NULL, Folio NVARCHAR(50) NULL, MonedaDR NVARCHAR(10) NULL, NumParcialidad INT NULL, ImpSaldoAnt FLOAT NULL,
        ImpPagado FLOAT NULL, ImpSaldoInsoluto FLOAT NULL)
    CREATE TABLE dbComercioExteriorSAT (ID INT IDENTITY(1,1) PRIMARY KEY, IdMaestra INT NULL, TipoOperacion NVARCHAR(10) NULL, ClaveDePedimento NVARCHAR(10) NULL,
        Incoterm NVARCHAR(10) NULL, TipoCambioUSD FLOAT NULL, TotalUSD FLOAT NULL)
    CREATE TABLE dbComercioExteriorMercanciaSAT (ID INT IDENTITY(1,1) PRIMARY KEY, IdComercioExterior INT NULL, NoIdentificacion NVARCHAR(100) NULL,
        FraccionArancelaria NVARCHAR(20) NULL, CantidadAduana FLOAT NULL, UnidadAduana NVARCHAR(10) NULL, ValorUnitarioAduana FLOAT NULL, ValorDolares FLOAT NULL)
    CREATE TABLE dbAud_ImpuestosRetenciones (ID INT IDENTITY(1,1) PRIMARY KEY, IdMaestra INT NULL, Impuesto NVARCHAR(10) NULL, TasaOCuota FLOAT NULL, Importe FLOAT NULL)
    CREATE TABLE dbMaestraSAP (ID INT IDENTITY(1,1) PRIMARY KEY, NumRegistro NVARCHAR(50) NULL, UUID NVARCHAR(50) NULL, RFC NVARCHAR(20) NULL, Fecha DATETIME NULL,
        Importe FLOAT NULL, Moneda NVARCHAR(10) NULL)
    CREATE TABLE dbMaestraB2B (ID INT IDENTITY(1,1) PRIMARY KEY, NumRegistro NVARCHAR(50) NULL, UUID NVARCHAR(50) NULL, RFC NVARCHAR(20) NULL, Fecha DATETIME NULL,
        Importe FLOAT NULL, Estatus NVARCHAR(50) NULL)
    -- Polizas importadas de Calmera (scr_InfoImportCalmera)
    CREATE TABLE dbTablaCalmera (ID INT IDENTITY(1,1) PRIMARY KEY,
        GUID UNIQUEIDENTIFIER NULL, GUIDGUARDATA NVARCHAR(50) NULL, NUMSATELITE INT NULL, NUMTIPOPOLIZA INT NULL, NUMPOLIZA INT NULL, NUMCOMPROBANTE
        INT NULL, NUMCONCEPTO INT NULL, DPERIODO INT NULL, DESPOLIZA NVARCHAR(250) NULL, DESCOMPROBANTE NVARCHAR(250) NULL, DESCONCEPTO
        NVARCHAR(250) NULL, DFECHA DATETIME NULL, DIMPORTEMOV FLOAT NULL, NUMCUENTA NVARCHAR(50) NULL, DESCUENTA NVARCHAR(250) NULL, NIVELCUENTA INT
        NULL, DESCENTROCOSTOS NVARCHAR(250) NULL, DESSEGMPROY NVARCHAR(250) NULL, DESPROD NVARCHAR(250) NULL, DESORDENPROD NVARCHAR(250) NULL,
        [DESCTAESTDEL/INS] NVARCHAR(250) NULL, NUMPARTIDA NVARCHAR(50) NULL, NUMCUENTAPARTIDA NVARCHAR(50) NULL, DESTIPOSOLIB NVARCHAR(250) NULL,
        NUMSOLBENEF NVARCHAR(50) NULL, DESESTSOLIC NVARCHAR(250) NULL, DESCLASIFBENEF NVARCHAR(250) NULL, NUMTARJETABENEF NVARCHAR(50) NULL,
        NUMPOLIZAORI INT NULL, NUMTIPOPOLORI INT NULL, NUMCOMPROBORI INT NULL, DESCONCEPTOORI NVARCHAR(250) NULL, DIMPORTEMOVORI FLOAT NULL)
    CREATE TABLE dbgMaestraObservaciones (ID INT IDENTITY(1,1) PRIMARY KEY, IdMaestra INT NULL, Fecha DATETIME NULL, Usuario NVARCHAR(50) NULL, Observacion NVARCHAR(1000) NULL)

    CREATE TABLE dbgOrigen (ID INT IDENTITY(1,1) PRIMARY KEY, Nombre NVARCHAR(50) NOT NULL, Descripcion NVARCHAR(250) NULL)
    INSERT INTO dbgOrigen (Nombre, Descripcion) VALUES ('Clientes', 'Comprobantes emitidos'), ('Proveedores', 'Comprobantes recibidos'), (N'Recibos de Nómina', N'Recibos de nómina emitidos')

    CREATE TABLE dbgTipoComprobante (ID INT IDENTITY(1,1) PRIMARY KEY, Nombre NVARCHAR(50) NOT NULL, Descripcion NVARCHAR(250) NULL)
    INSERT INTO dbgTipoComprobante (Nombre, Descripcion) VALUES ('Ingreso', 'I'), ('Egreso', 'E'), ('Traslado', 'T'), (N'Nómina', 'N'), ('Pago', 'P')
END
