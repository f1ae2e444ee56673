/*
 * Sets up how imported vouchers are shown in a DevExpress grid. SetupGrid hides columns, groups
 * rows by Origen and then TipoComprobante, formats amounts as currency and adds group and
 * grand-total sums. Other members restore a saved grid layout from XML, convert an amount by
 * exchange rate with a sign chosen from origin and voucher type, guard the form's Activated event
 * with two flags, and make a grid view's columns match a DataTable's columns. Grid columns are
 * looked up by the upper-cased field names in CurrentSettings.FieldsMaestra, so the view's columns
 * must use those upper-case names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Media;
using System.Security.Cryptography;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using LORVAVEX;
using LORVAVEX.MINETRA;
using LORVAVEX.MINETRA.WinForms;
using MemoryStream = System.IO.MemoryStream;

namespace AuditaNETCalmera.Forms
{
    public partial class xANC740010 : eBookGeneralRibbonForm
    {
        #region SetupGrid
        /// <summary>
        /// Works only on ImportGrid1View. Every column it names must already exist in that view,
        /// because each line indexes the column by name and sets a property on the result. It hides
        /// columns, groups rows, sets display formats, adds summaries and then sets captions. These
        /// settings are independent, so the order only matters for the two Group calls.
        /// </summary>
        private void SetupGrid()
        {
            // These columns stay loaded and keep their group and footer sums, but they are hidden
            // from the view. Origen is the one exception: it is explicitly set visible, and it is
            // then used as the first grouping level.
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.FechaGeneracionPoliza.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.RFCEmisor.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.RazonSocialEmisor.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.AgrupacionId.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Año.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Cancelado.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.CanceladoContabilizado.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.ClaveNomina.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.IdPDF.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Informacion.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.IsValid.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Iva.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Mes.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Origen.ToUpper()].Visible = true;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.PeriodicidadPago.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.PolizaGenerada.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Subtotal.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.TipoNomina.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.AcuseCancelado.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.ISHPorcentaje.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.ISHImporte.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Observaciones1.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Observaciones2.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Observaciones3.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Observaciones4.ToUpper()].Visible = false;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Observaciones5.ToUpper()].Visible = false;
            // Origen is grouped first and TipoComprobante second, so grouping is nested. Each
            // origin, for example "Clientes", holds its own subgroups per voucher type, and the
            // group sums below are computed at both levels.
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Origen.ToUpper()].Group();

            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.TipoComprobante.ToUpper()].Group();
            // The footer row must be shown for the grand-total column summaries added further down
            // to appear.
            ImportGrid1View.OptionsView.ShowFooter = true;
            // Total uses FormatType.Custom while the other amounts use Numeric. With "C2", all of
            // them display as currency with two decimals in the current culture.
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Total.ToUpper()].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Total.ToUpper()].DisplayFormat.FormatString = "C2";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Subtotal.ToUpper()].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Subtotal.ToUpper()].DisplayFormat.FormatString = "C2";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Iva.ToUpper()].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Iva.ToUpper()].DisplayFormat.FormatString = "C2";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.MontoPago.ToUpper()].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.MontoPago.ToUpper()].DisplayFormat.FormatString = "C2";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Descuento.ToUpper()].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Descuento.ToUpper()].DisplayFormat.FormatString = "C2";

            // The ID column's footer shows a row count rather than a sum.
            ImportGrid1View.Columns["ID"].SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Count;

            // Group summaries sum a field for each group and show the result in that group's
            // footer under the matching column. For example, a group holding Totals of 100 and
            // 250.5 shows "Total" followed by 350.50 in the culture's currency format. The same
            // pattern repeats for Subtotal, Iva, MontoPago and Descuento.
            DevExpress.XtraGrid.GridGroupSummaryItem summaryItem = new DevExpress.XtraGrid.GridGroupSummaryItem();
            summaryItem.FieldName = CurrentSettings.FieldsMaestra.Total.ToUpper();
            summaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            summaryItem.DisplayFormat = "Total {0:c2}";
            // ShowInGroupColumnFooter puts the sum under the Total column in the group footer,
            // instead of in the group row text.
            summaryItem.ShowInGroupColumnFooter = ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Total.ToUpper()];
            ImportGrid1View.GroupSummary.Add(summaryItem);

            DevExpress.XtraGrid.GridGroupSummaryItem summaryItem_Subtotal = new DevExpress.XtraGrid.GridGroupSummaryItem();
            summaryItem_Subtotal.FieldName = CurrentSettings.FieldsMaestra.Subtotal.ToUpper();
            summaryItem_Subtotal.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            summaryItem_Subtotal.DisplayFormat = "Total {0:c2}";
            summaryItem_Subtotal.ShowInGroupColumnFooter = ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Subtotal.ToUpper()];
            ImportGrid1View.GroupSummary.Add(summaryItem_Subtotal);

            DevExpress.XtraGrid.GridGroupSummaryItem summaryItem_Iva = new DevExpress.XtraGrid.GridGroupSummaryItem();
            summaryItem_Iva.FieldName = CurrentSettings.FieldsMaestra.Iva.ToUpper();
            summaryItem_Iva.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            summaryItem_Iva.DisplayFormat = "Total {0:c2}";
            summaryItem_Iva.ShowInGroupColumnFooter = ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Iva.ToUpper()];
            ImportGrid1View.GroupSummary.Add(summaryItem_Iva);

            DevExpress.XtraGrid.GridGroupSummaryItem summaryItem_MontoPago = new DevExpress.XtraGrid.GridGroupSummaryItem();
            summaryItem_MontoPago.FieldName = CurrentSettings.FieldsMaestra.MontoPago.ToUpper();
            summaryItem_MontoPago.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            summaryItem_MontoPago.DisplayFormat = "Total {0:c2}";
            summaryItem_MontoPago.ShowInGroupColumnFooter = ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.MontoPago.ToUpper()];
            ImportGrid1View.GroupSummary.Add(summaryItem_MontoPago);

            DevExpress.XtraGrid.GridGroupSummaryItem summaryItem_Descuento = new DevExpress.XtraGrid.GridGroupSummaryItem();
            summaryItem_Descuento.FieldName = CurrentSettings.FieldsMaestra.Descuento.ToUpper();
            summaryItem_Descuento.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            summaryItem_Descuento.DisplayFormat = "Total {0:c2}";
            summaryItem_Descuento.ShowInGroupColumnFooter = ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Descuento.ToUpper()];
            ImportGrid1View.GroupSummary.Add(summaryItem_Descuento);

            // Column summaries are computed over all rows of the view and shown in the view footer
            // that was enabled above. The "Total =" prefix tells them apart from the per-group
            // "Total" items.
            DevExpress.XtraGrid.GridColumnSummaryItem summarytotal = ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Total.ToUpper()].Summary.Add();
            summarytotal.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            summarytotal.FieldName = CurrentSettings.FieldsMaestra.Total.ToUpper();
            summarytotal.DisplayFormat = "Total = {0:c2}";

            // Subtotal is hidden above, so this footer sum can only be seen if the user shows the
            // column again.
            DevExpress.XtraGrid.GridColumnSummaryItem summarySubtotal = ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Subtotal.ToUpper()].Summary.Add();
            summarySubtotal.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            summarySubtotal.FieldName = CurrentSettings.FieldsMaestra.Subtotal.ToUpper();
            summarySubtotal.DisplayFormat = "Total = {0:c2}";

            // Iva is hidden too, so its footer sum behaves like Subtotal's.
            DevExpress.XtraGrid.GridColumnSummaryItem summaryIva = ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Iva.ToUpper()].Summary.Add();
            summaryIva.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            summaryIva.FieldName = CurrentSettings.FieldsMaestra.Iva.ToUpper();
            summaryIva.DisplayFormat = "Total = {0:c2}";

            DevExpress.XtraGrid.GridColumnSummaryItem summaryMontoPago = ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.MontoPago.ToUpper()].Summary.Add();
            summaryMontoPago.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            summaryMontoPago.FieldName = CurrentSettings.FieldsMaestra.MontoPago.ToUpper();
            summaryMontoPago.DisplayFormat = "Total = {0:c2}";

            DevExpress.XtraGrid.GridColumnSummaryItem summaryDescuento = ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Descuento.ToUpper()].Summary.Add();
            summaryDescuento.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            summaryDescuento.FieldName = CurrentSettings.FieldsMaestra.Descuento.ToUpper();
            summaryDescuento.DisplayFormat = "Total = {0:c2}";
            // Captions are set only after the formats and summaries. Setting a caption does not
            // affect the field-name lookups above.
            ImportGrid1View.Columns["ID"].Caption = "Id";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.TipoComprobante.ToUpper()].Caption = "Tipo Comprobante";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Serie.ToUpper()].Caption = "Serie";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Folio.ToUpper()].Caption = "Folio";

            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.FechaGeneracionPoliza.ToUpper()].Caption = "Fecha GeneracionPoliza";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.FechaTimbrado.ToUpper()].Caption = "Fecha Timbrado";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.FechaFacturacion.ToUpper()].Caption = "Fecha Facturacion";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.FechaPago.ToUpper()].Caption = "Fecha Pago";

            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.RFCEmisor.ToUpper()].Caption = "RFC Emisor";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.RFCReceptor.ToUpper()].Caption = "RFC Receptor";

            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.RazonSocialEmisor.ToUpper()].Caption = "Razon Social Emisor";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.RazonSocialReceptor.ToUpper()].Caption = "Razon Social Receptor";

            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.uuid.ToUpper()].Caption = "uuid";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.MontoPago.ToUpper()].Caption = "Monto Pago";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Descuento.ToUpper()].Caption = "Descuento";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Total.ToUpper()].Caption = "Total";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Moneda.ToUpper()].Caption = "Moneda";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.TipoDeCambio.ToUpper()].Caption = "Tipo DeCambio";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Version.ToUpper()].Caption = "Version";

            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.FormaDePago.ToUpper()].Caption = "Forma De Pago";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.MetodoDePago.ToUpper()].Caption = "Metodo De Pago";

            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.AgrupacionId.ToUpper()].Caption = "Agrupacion Id";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Año.ToUpper()].Caption = "Año";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Cancelado.ToUpper()].Caption = "Cancelado";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.CanceladoContabilizado.ToUpper()].Caption = "Cancelado Contabilizado";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.ClaveNomina.ToUpper()].Caption = "Clave Nomina";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.IdPDF.ToUpper()].Caption = "Id PDF";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Informacion.ToUpper()].Caption = "Informacion";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.IsValid.ToUpper()].Caption = "Is Valid";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Iva.ToUpper()].Caption = "Iva";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Mes.ToUpper()].Caption = "Mes";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Origen.ToUpper()].Caption = "Origen";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.PeriodicidadPago.ToUpper()].Caption = "Periodicidad Pago";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.PolizaGenerada.ToUpper()].Caption = "Poliza Generada";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Subtotal.ToUpper()].Caption = "Subtotal";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.TipoNomina.ToUpper()].Caption = "TipoNomina";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.AcuseCancelado.ToUpper()].Caption = "AcuseCancelado";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.ISHPorcentaje.ToUpper()].Caption = "ISHPorcentaje";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.ISHImporte.ToUpper()].Caption = "ISHImporte";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Observaciones1.ToUpper()].Caption = "Observaciones1";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Observaciones2.ToUpper()].Caption = "Observaciones2";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Observaciones3.ToUpper()].Caption = "Observaciones3";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Observaciones4.ToUpper()].Caption = "Observaciones4";
            ImportGrid1View.Columns[CurrentSettings.FieldsMaestra.Observaciones5.ToUpper()].Caption = "Observaciones5";
        }
        #endregion

        #region RestoreDevexpressLayout
        /// <summary>
        /// Reads a layout file that was saved earlier for the given view, and then sizes the
        /// columns to their contents. If no file is found, the view keeps its current layout.
        /// </summary>
        private void RestoreDevexpressLayout(string LayoutName, DevExpress.XtraGrid.Views.Grid.GridView gv)
        {
            try
            {
                // The Temp folder is resolved against the process working directory, which is not
                // necessarily the program's folder.
                var TempPath = Path.Combine(Environment.CurrentDirectory, "Temp");
                // The file name is "v" plus the lower-cased layout name plus ".xml". For example,
                // "Comprobantes" becomes Temp\vcomprobantes.xml.
                var ProviderLayout = Path.Combine(TempPath, $"v{LayoutName.ToLower()}.xml");
                if (File.Exists(ProviderLayout))
                {
                    // FullLayout restores every saved layout option. Auto width is turned off so
                    // BestFitColumns can give each column its own width. BestFitMaxRowCount = -1
                    // makes the fit consider all rows.
                    gv.RestoreLayoutFromXml(ProviderLayout, DevExpress.Utils.OptionsLayoutBase.FullLayout); gv.OptionsView.ColumnAutoWidth = false; gv.BestFitMaxRowCount = -1; gv.BestFitColumns(true);
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading or applying the file is shown in a message box and not
                // rethrown, so the caller goes on with the layout it had.
                MessageBox.Show(ex.Message, "RestoreDevexpressLayout");
            }
        }
        #endregion

        #region ToCurrency2
        /// <summary>
        /// Multiplies an amount by an exchange rate and sets its sign from ORIGEN and
        /// TIPOCOMPROBANTE. MonedasList must hold upper-case codes, because MONEDA is trimmed and
        /// upper-cased before the lookup.
        /// </summary>
        double ToCurrency2(double _value, double TIPOCAMBIO, string MONEDA, string ORIGEN, string TIPOCOMPROBANTE)
        {
            try
            {
                // The rate becomes 1 when it is 0, 1, 10, 100 or 1000, or when the trimmed,
                // upper-cased currency is in MonedasList. A null MONEDA skips the list check, and
                // any other rate is kept.
                TIPOCAMBIO = (TIPOCAMBIO == 0 || TIPOCAMBIO == 1 || TIPOCAMBIO == 10 || TIPOCAMBIO == 100 || TIPOCAMBIO == 1000 || (((MONEDA != null && MonedasList.Contains(MONEDA.Trim().ToUpper()))))) ? 1 : TIPOCAMBIO;

                // Clientes with ingreso, or Proveedores with egreso, keep the sign of the value.
                // These two checks are case-sensitive and trim only ORIGEN. For example, 200 at
                // rate 20 gives 4000. "Recibos de Nómina" with egreso is compared ignoring case
                // and always flips the sign, so 200 gives -4000. In every other case, a negative
                // value keeps its sign and a non-negative one is negated: both 200 and -200 give
                // -4000 at rate 20.
                if ((string.Equals(ORIGEN.Trim(), "Clientes") && string.Equals(TIPOCOMPROBANTE, "ingreso"))
                    || (string.Equals(ORIGEN.Trim(), "Proveedores") && string.Equals(TIPOCOMPROBANTE, "egreso")))
                    _value = _value * TIPOCAMBIO;
                else if (String.Compare(ORIGEN.Trim(), "Recibos de Nómina", true) == 0 && String.Compare(TIPOCOMPROBANTE, "egreso", true) == 0)
                    _value = _value * (TIPOCAMBIO) * -1;
                else
                    _value = _value < 0 ? _value * (TIPOCAMBIO) : _value * (TIPOCAMBIO) * -1;

                // The rate chosen above is already applied, so the result is in the converted
                // amount with its final sign.
                return _value;
            }
            catch
            {
                // If anything throws, the value comes back unconverted, because the conversion is
                // only assigned after all the checks run. A null ORIGEN or a null MonedasList are
                // examples that lead here.
                return _value;
            }
        }
        #endregion
        #region xANC740010_Activated
        /// <summary>
        /// bStart is cleared on the first activation, so later activations return at once unless
        /// bStart is set again elsewhere. bEnableEvents blocks re-entry while the body runs, and
        /// the finally block sets it back to true. If bEnableEvents is false on that first
        /// activation, bStart has already been cleared, so the body is skipped.
        /// </summary>
        private void xANC740010_Activated(object sender, EventArgs e)
        {
            if (!(bStart)) { return; }
            bStart = false;
            if (!(bEnableEvents)) { return; }
            bEnableEvents = false;
            try
            {
                try
                {
                }
                catch
                (System.Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            finally
            {
                bStart = false;
                bEnableEvents = true;
            }
        }
        #endregion

        #region addAndRemoveColumns
        /// <summary>
        /// Changes the given view in place so that it has exactly one column per DataTable column.
        /// It then returns that same view, so callers can either chain the call or ignore the
        /// return value.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView addAndRemoveColumns(DataTable dtComprobantesImportados, DevExpress.XtraGrid.Views.Grid.GridView GVComprobantesImportados)
        {
            foreach (DataColumn col in dtComprobantesImportados.Columns)
            {
                // ColumnByFieldName returns null when no column is bound to that field, and that
                // is what marks a column as missing.
                var column = GVComprobantesImportados.Columns.ColumnByFieldName(col.ColumnName);
                if (column == null)
                {
                    // Columns added here start hidden and take the DataColumn's Caption. So new
                    // data fields do not appear until a layout or SetupGrid makes them visible.
                    GridColumn GColumn = new GridColumn();
                    GColumn.FieldName = col.ColumnName;
                    GColumn.Caption = col.Caption;
                    GColumn.Visible = false;
                    GVComprobantesImportados.Columns.Add(GColumn);
                }
            }

            // The columns to remove are collected first. Removing them while looping over
            // GVComprobantesImportados.Columns would change that collection in the middle of the
            // loop.
            List<GridColumn> columnstoremove = new List<GridColumn>();

            foreach (GridColumn gc in GVComprobantesImportados.Columns)
            {
                // Any grid column whose FieldName is not a DataTable column is removed. This also
                // covers unbound columns that were added in the designer.
                if (!dtComprobantesImportados.Columns.Contains(gc.FieldName))
                {
                    columnstoremove.Add(gc);
                }
            }

            foreach (GridColumn gc in columnstoremove)
            {
                GVComprobantesImportados.Columns.Remove(gc);
            }
            // At this point every DataTable column has a grid column, and every grid column
            // matches a DataTable column.
            return GVComprobantesImportados;

        }
        #endregion
    }
}
