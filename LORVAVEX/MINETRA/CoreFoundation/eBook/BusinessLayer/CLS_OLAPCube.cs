/*
 * Finds analysis cubes in dbOLAP_CUBES by name and adds new ones. FindBy maps every row whose NAME
 * equals the example's Name into a CLS_OLAPCubeInfo. Save inserts one row and stores the generated
 * Id back into the object it was given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer
{
    /// <summary>
    /// Cubos de analisis (dbOLAP_CUBES).
    /// </summary>
    public class CLS_OLAPCube
    {
        public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;

        /// <summary>Los cubos con el nombre del ejemplo.</summary>
        public List<CLS_OLAPCubeInfo> FindBy(CLS_OLAPCubeInfo p_Example)
        {
            var l_Result = new List<CLS_OLAPCubeInfo>();
            // Only the example's Name filters the rows, and the example's other fields are
            // ignored. No match gives an empty list.
            var l_Table = SqlHelper.ExecuteDatatable("SELECT * FROM dbOLAP_CUBES WHERE NAME = @Nombre", ConnectionString, new Hashtable { { "@Nombre", p_Example.Name } });
            // NAME and DESCRIPTION turn NULL into an empty string through ToString; the numeric
            // and boolean columns must hold values for Convert to succeed.
            foreach (DataRow l_Row in l_Table.Rows)
                l_Result.Add(new CLS_OLAPCubeInfo
                {
                    Id = Convert.ToInt32(l_Row["ID"]),
                    Name = l_Row["NAME"].ToString(),
                    Description = l_Row["DESCRIPTION"].ToString(),
                    ReportSourceId = Convert.ToInt32(l_Row["REPORTSOURCEID"]),
                    AllowExportExcel = Convert.ToBoolean(l_Row["ALLOWEXPORTEXCEL"]),
                    AllowPrintPreview = Convert.ToBoolean(l_Row["ALLOWPRINTPREVIEW"])
                });
            return l_Result;
        }

        /// <summary>Da de alta el cubo; regresa su Id.</summary>
        public int Save(CLS_OLAPCubeInfo p_Cube)
        {
            // Always inserts, even when the cube already has an Id; that Id is overwritten with
            // the new identity.
            p_Cube.Id = Convert.ToInt32(SqlHelper.ExecuteScalar("INSERT INTO dbOLAP_CUBES (NAME, DESCRIPTION, REPORTSOURCEID, ALLOWEXPORTEXCEL, ALLOWPRINTPREVIEW) VALUES (@Nombre, @Descripcion, @Reporte, @Excel, @Vista); SELECT SCOPE_IDENTITY()", ConnectionString, new Hashtable
            {
                { "@Nombre", p_Cube.Name },
                { "@Descripcion", p_Cube.Description },
                { "@Reporte", p_Cube.ReportSourceId },
                { "@Excel", p_Cube.AllowExportExcel },
                { "@Vista", p_Cube.AllowPrintPreview }
            }));
            return p_Cube.Id;
        }
    }
}
