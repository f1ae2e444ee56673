/*
 * Registers the books an assembly declares and builds their database tables. A subclass supplies
 * its identity and its book list. ExecuteAssemblyBookStructure walks that list. For each book,
 * VerifyBook adds a DBCONF_BLOQ row when the catalog has no header table name for it, and
 * VerifyTable then creates the header and detail tables or adds their missing columns. Each step
 * appends a row to ProgressTable, and each finished book raises ProgressPercent. All work goes to
 * CONFIG.SystemConnectionString, so that setting must point at the right database before the run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.CoreFoundation
{
    /// <summary>
    /// Contrato de un ensamblado que se agrega a la plataforma: su identidad y los libros que
    /// registra. La verificacion de estructuras registra cada libro en el catalogo (DBCONF_BLOQ)
    /// y crea sus tablas, o les agrega los campos que les faltan.
    /// </summary>
    public abstract class CLS_AssemblyStructure
    {
        /// <summary>
        /// Receives the share of books done, as computed in ExecuteAssemblyBookStructure; the value
        /// stays below 100.
        /// </summary>
        public delegate void ProgressPercentHandler(int Percent);

        /// <summary>Cada paso de la verificacion: libro, descripcion y estado.</summary>
        public DataTable ProgressTable { get; } = new DataTable("Progreso");
        /// <summary>
        /// Raised once per book, after that book's tables are verified; when no handler is
        /// attached, nothing is called.
        /// </summary>
        public event ProgressPercentHandler ProgressPercent;

        /// <summary>
        /// The three columns are added in the order AddProgress passes its values: book,
        /// description, state. Rows are never cleared, so a second run appends to the rows of the
        /// first.
        /// </summary>
        protected CLS_AssemblyStructure()
        {
            ProgressTable.Columns.Add("Libro", typeof(string));
            ProgressTable.Columns.Add("Descripcion", typeof(string));
            ProgressTable.Columns.Add("Estado", typeof(string));
        }

        public abstract string GetAssemblyName();
        public abstract string GetAssemblyDescription();
        public abstract Image GetAssemblyIcon();
        public abstract string GetAssemblyUrl();
        /// <summary>
        /// The list walked by ExecuteAssemblyBookStructure; it is read once per run, and its Count
        /// sets the progress step.
        /// </summary>
        public abstract List<CLS_BookStructure> GetDefaultBookStruct();

        /// <summary>
        /// Verifica cada libro de GetDefaultBookStruct; regresa cuantos libros verifico.
        /// </summary>
        public virtual int ExecuteAssemblyBookStructure()
        {
            var l_Books = GetDefaultBookStruct();
            for (int i = 0; i < l_Books.Count; i++)
            {
                VerifyBook(l_Books[i]);
                // El ultimo paso (guardar) no se cuenta, asi que el avance nunca llega a 100 aqui.
                ProgressPercent?.Invoke((i + 1) * 100 / (l_Books.Count + 1));
            }
            // An empty list returns 0 without raising any event.
            return l_Books.Count;
        }

        private void VerifyBook(CLS_BookStructure p_Book)
        {
            string l_Connection = CONFIG.SystemConnectionString;
            var l_Maestra = new CLS_MAESTRA { ConnectionString = l_Connection };
            // The book counts as unregistered when its TAB_ENC lookup comes back null or empty;
            // the same lookup supplies the header table name below.
            if (string.IsNullOrEmpty(l_Maestra.GetHeaderTableName(p_Book.BookName)))
            {
                // The new key is the catalog's highest CVE_BLOQ plus one (1 on an empty catalog).
                // Table names follow db<Book> and db<Book>_DET, the folio starts at 0, and a null
                // Description falls back to the book name.
                SqlHelper.ExecuteNonQuery("INSERT INTO DBCONF_BLOQ (CVE_BLOQ, NOM_BLOQ, DES_BLOQ, ENSAMBLADO, TAB_ENC, TAB_DET, FOL_ACT) " +
                    "SELECT ISNULL(MAX(CVE_BLOQ), 0) + 1, @Libro, @Descripcion, @Ensamblado, @Encabezado, @Detalle, 0 FROM DBCONF_BLOQ", l_Connection, new Hashtable
                    {
                        { "@Libro", p_Book.BookName },
                        { "@Descripcion", p_Book.Description ?? p_Book.BookName },
                        { "@Ensamblado", p_Book.AssemblyName },
                        { "@Encabezado", "db" + p_Book.BookName },
                        { "@Detalle", "db" + p_Book.BookName + "_DET" }
                    });
                AddProgress(p_Book.BookName, "Registro del libro en el catalogo", "Registrado");
            }
            // The names are read again after the insert so a newly registered book gets its new
            // table names. Header rows are keyed by NUM_DOC alone; detail rows carry NUM_DOC and
            // NUM_REN with no primary key.
            VerifyTable(p_Book.BookName, l_Maestra.GetHeaderTableName(p_Book.BookName), "[NUM_DOC] INT NOT NULL PRIMARY KEY", p_Book.HeaderFields, l_Connection);
            VerifyTable(p_Book.BookName, l_Maestra.GetDetailTableName(p_Book.BookName), "[NUM_DOC] INT NOT NULL, [NUM_REN] INT NOT NULL", p_Book.DetailFields, l_Connection);
        }

        /// <summary>Crea la tabla con sus campos, o le agrega los que le faltan.</summary>
        private void VerifyTable(string p_BookName, string p_Table, string p_Keys, List<CLS_FieldStructure> p_Fields, string p_Connection)
        {
            // Existence is checked only by name in sysobjects, so any object with that name counts
            // as the table.
            bool l_Exists = Convert.ToBoolean(SqlHelper.ExecuteScalar("IF EXISTS (SELECT * FROM sysobjects WHERE name = @Tabla) BEGIN SELECT 1 END ELSE BEGIN SELECT 0 END", p_Connection, new Hashtable { { "@Tabla", p_Table } }));
            if (!l_Exists)
            {
                // Every declared field is created nullable, after the key columns passed in by
                // VerifyBook.
                var l_Columns = new List<string> { p_Keys };
                l_Columns.AddRange(p_Fields.Select(f => string.Format("[{0}] {1} NULL", f.Name, f.SqlType)));
                SqlHelper.ExecuteNonQuery(string.Format("CREATE TABLE [{0}] ({1})", p_Table, string.Join(", ", l_Columns)), p_Connection);
                AddProgress(p_BookName, string.Format("Tabla {0}", p_Table), "Creada");
                // A new table ends here, so it is reported as Creada and not as Verificada.
                return;
            }
            // WHERE 1=0 returns no rows, only the column schema of the existing table.
            DataColumnCollection l_Existing = SqlHelper.ExecuteDatatable(string.Format("SELECT * FROM [{0}] WHERE 1=0", p_Table), p_Connection).Columns;
            // Only fields whose names are missing get added; a column that already exists keeps
            // its type and size even when the field's SqlType differs.
            foreach (var l_Field in p_Fields.Where(f => !l_Existing.Contains(f.Name)))
            {
                SqlHelper.ExecuteNonQuery(string.Format("ALTER TABLE [{0}] ADD [{1}] {2} NULL", p_Table, l_Field.Name, l_Field.SqlType), p_Connection);
                AddProgress(p_BookName, string.Format("Campo {0}.{1}", p_Table, l_Field.Name), "Agregado");
            }
            AddProgress(p_BookName, string.Format("Tabla {0}", p_Table), "Verificada");
        }

        private void AddProgress(string p_Book, string p_Description, string p_State)
        {
            ProgressTable.Rows.Add(p_Book, p_Description, p_State);
        }
    }
}
