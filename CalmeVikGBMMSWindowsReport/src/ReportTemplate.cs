/*
 * Builds Crystal Reports documents for medicine purchase plans, stock lists, stock checks,
 * outgoing slips, registration cards, shift handovers, member records, maintenance records and
 * price tags, and opens each one in its own window. Every public report method follows the same
 * path. It replaces the shared viewer and document fields, loads an .rpt from the folder chosen by
 * GetReportPath, may redirect the printer, fills the layout's parameters, binds a DataTable that
 * comes either from an OleDb query through SQLHelper or from the caller, and ends in Show.
 * Progress goes to Completed handlers as rising percentages up to 100. On any exception a method
 * closes the shared document through Dispose, reports 100 and rethrows, while FormClosed releases
 * a document when its window closes.
 */
using System;
using CalmeVik.GBMMS.DBUtility;
using System.Data;
using System.Data.OleDb;
using CrystalDecisions.CrystalReports.Engine;
using System.Windows.Forms;
using CalmeVik.GBMMS.Common;
using CalmeVik.GBMMS.Facade;
using System.Runtime.CompilerServices;


namespace CalmeVik.GBMMS.Windows.Report
{
   /// <summary>
   /// All members are static, so the whole process has one viewer field, one document field and one
   /// handler list. Each new report call overwrites the two fields, while windows opened earlier
   /// keep working with the viewer and document they were given.
   /// </summary>
   public class ReportTemplate
    {
        /// <summary>
        /// This is the date text passed to report parameters, for example 2024-03-05 becomes
        /// 2024年03月05日. It is not used in SQL, which uses DateTime.ToString.
        /// </summary>
        private const string DATE_FOMAT = "yyyy年MM月dd日";

        /// <summary>
        /// This folder name is relative to Application.StartupPath. GetReportPath adds it after a
        /// backslash and then appends the paper-size folder, so the trailing backslash has to stay
        /// for the parts to join into a valid path.
        /// </summary>
        private const string REPORT_FILE_PATH = "Report\\";

        /// <summary>
        /// Points at the document of the latest report call only. A new call overwrites it without
        /// closing the document before it. That older document stays attached to its window's
        /// viewer and is closed by FormClosed when that window shuts. Dispose and FormClosed both
        /// test this field, and Dispose clears it.
        /// </summary>
        private static ReportDocument reportDocument = null;

        /// <summary>
        /// Show docks and displays whatever viewer this field holds when it runs, so each report
        /// method assigns a new viewer here before attaching its document. The instance made when
        /// the type loads is replaced by the first report call.
        /// </summary>
        public static CrystalDecisions.Windows.Forms.CrystalReportViewer CurReportViewer=new CrystalDecisions.Windows.Forms.CrystalReportViewer();

        /// <summary>
        /// 完成
        /// </summary>
        /// <param name="present"></param>
        public delegate void CompleteHandler(int present);

        /// <summary>
        /// This is the backing list for Completed. The report methods and Show invoke it directly
        /// without a null test, so a handler has to be subscribed before any report method runs, or
        /// the first progress call throws. The values passed are percentages from 0 to 100.
        /// </summary>
        private static CompleteHandler _Completed;

        /// <summary>
        /// 完成事件
        /// </summary>
        public static event CompleteHandler Completed
        {
            // The handler list is static, so the accessors lock on the type. This keeps concurrent
            // subscribers from losing each other's add or remove.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _Completed += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _Completed -= value;
            } 
        }

        /// <summary>
        /// 药品进货计划报表
        /// </summary>
        public static void InterPlanReport(GBMMS_PaperSize paperSize)
        {
            // Every step from the first progress call to Show sits inside this try. A failure
            // while loading the layout, filling parameters or querying therefore ends in the catch
            // below, and no window is opened.
            try
            {
                // Progress for this report runs 0, 5, 10, 20, 30, 40, 50 and 75 here, and Show
                // then adds 80, 90, 95 and 100. A listener therefore only ever sees rising values
                // on success.
                _Completed(0);

                // Each report gets a new viewer, and the static field points to the newest one. A
                // window that is already open keeps the viewer it was given.
                CurReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                // The same text feeds the ReportTitle parameter and, through Show, the window
                // caption.
                string title = "药品进货计划清单";
                // The new document is stored in the shared field before Load runs. If Load fails,
                // the catch's Dispose closes this new document and not one that belongs to an
                // already open window.
                reportDocument = new ReportDocument();

                _Completed(5);

                // The path resolves to the P_A4 folder under Report beside the executable. A
                // missing or unreadable .rpt makes Load throw and sends control to the catch.
                reportDocument.Load(GetReportPath(paperSize) + "InterPlanReport.rpt");
                _Completed(10);

                // The printer and paper size are only overridden when the setting is not the
                // default-printer label. Otherwise the printer stored in the .rpt is used. The
                // paper size is cast from a raw kind number.
                if (SysDispositionFCD.ReportPrinter != "默认打印机")
                {
                    // The configured printer name is passed as plain text. The document then
                    // prints to that printer instead of the one saved in the layout.
                    reportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                    // An A4_RawKind of -1 or less leaves the layout's paper size as it is, even
                    // though the printer was changed. A value of 0 or more is cast straight to the
                    // library's PaperSize enumeration.
                    if (SysDispositionFCD.A4_RawKind > -1)
                        reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)SysDispositionFCD.A4_RawKind;
                }
                _Completed(20);

                // The document is attached before ParameterFieldInfo is read, so the fields looked
                // up below are those of the loaded layout.
                CurReportViewer.ReportSource = reportDocument;
                // The values placed in this collection are the ones the viewer uses when it
                // renders. A parameter name that the layout lacks leads to an exception and the
                // catch path.
                CrystalDecisions.Shared.ParameterFields parameterFields = CurReportViewer.ParameterFieldInfo;
                
                _Completed(30);

                // One discrete value holding the title is wrapped in a new ParameterValues list.
                // That list then replaces the field's current values.
                CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValue.Value = title;
                parameterValues.Add(parameterDiscreteValue);

                _Completed(40);

                // ReportTitle gets the whole list assigned, whereas Company below has its value
                // appended to the list it already holds.
                CrystalDecisions.Shared.ParameterField parameterFieldTitle = parameterFields["ReportTitle"];
                parameterFieldTitle.CurrentValues = parameterValues;

                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueCompany = new CrystalDecisions.Shared.ParameterDiscreteValue();
                // The company text printed in the header comes from RegisterInfo.Drugstore.
                parameterDiscreteValueCompany.Value = RegisterInfo.Drugstore;
                parameterFields["Company"].CurrentValues.Add(parameterDiscreteValueCompany);

                _Completed(50);

                // Type, unit, factory and supplier names are looked up in BaseInfo with MdsType
                // 'X'. A code with no entry gives a null name. Paying is Price*Count, for example
                // 4.50*10 = 45.00.
                reportDocument.SetDataSource(SQLHelper.ExecuteDataTable(@"SELECT (SELECT Name
                                    FROM BaseInfo
                                    WHERE (MdsType = 'X' AND NodeType = 'FL' AND Code = InterPlan.TypeCode)) 
                                    AS Type,
                                    (SELECT Name
                                    FROM BaseInfo
                                    WHERE (MdsType = 'X' AND NodeType = 'DW' AND 
                                    Code = InterPlan.UnitCode)) 
                                    AS Unit,
                                    (SELECT Name
                                    FROM BaseInfo
                                    WHERE (MdsType = 'X' AND NodeType = 'SC' AND 
                                    Code = InterPlan.ProductionFactoryCode)) 
                                    AS ProductionFactory,
                                    (SELECT Name
                                    FROM BaseInfo
                                    WHERE (MdsType = 'X' AND NodeType = 'GY' AND 
                                    Code = InterPlan.SupplyFactoryCode)) 
                                    AS SupplyFactory, 
                                     InDate, Name, Price, [Count], LicenseTitle, Standards, TypeCode, 
                                    (Price * [Count]) AS Paying 
                                    FROM InterPlan",null));

                // 75 marks that the data is bound. The remaining progress steps come from Show.
                _Completed(75);

                // true turns on the viewer's group tree and its toolbar button for this list.
                Show(title, true);
            }
            catch (Exception ex)
            {
                // On error the partly loaded document is closed and progress is forced to 100
                // before the exception is passed on.
                Dispose();
                // Reporting 100 on failure lets a progress display that waits for the final value
                // finish, even though no window was opened.
                _Completed(100);
                // The caller receives the exception after the document has been closed and without
                // any window being shown.
                throw ex;
            }
        }

        /// <summary>
        /// 中药进货计划报表
        /// </summary>
        public static void InterChsPlanReport(GBMMS_PaperSize paperSize)
        {
            // The steps match InterPlanReport, but this method uses InterChsPlanReport.rpt and the
            // InterChsPlan table. Its progress runs 0, 5, 10, 15, 25, 35, 50 and 75 before Show.
            try
            {
                _Completed(0);

                // Only the shared field changes here. Any report window that is already open keeps
                // its own viewer.
                CurReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();

                string title = "中药进货计划清单";
                // The document is stored before Load so that a failed load is closed by Dispose in
                // the catch.
                reportDocument = new ReportDocument();

                _Completed(5);

                // A missing InterChsPlanReport.rpt in the paper-size folder makes Load throw and
                // ends in the catch.
                reportDocument.Load(GetReportPath(paperSize) + "InterChsPlanReport.rpt");
                _Completed(10);

                if (SysDispositionFCD.ReportPrinter != "默认打印机")
                {
                    reportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                    if (SysDispositionFCD.A4_RawKind > -1)
                        reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)SysDispositionFCD.A4_RawKind;
                }

                // Progress reports 15 here, not the 20 used by InterPlanReport. The exact steps
                // differ between methods, but each method only raises them.
                _Completed(15);

                // The document is attached before ParameterFieldInfo is read. That order is what
                // lets ReportTitle and Company be found by name.
                CurReportViewer.ReportSource = reportDocument;

                _Completed(25);

                CrystalDecisions.Shared.ParameterFields parameterFields = CurReportViewer.ParameterFieldInfo;

                CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();

                _Completed(35);
                // Progress 35 is reported between creating the value and giving it the title. The
                // order of these two steps has no effect on the result.
                parameterDiscreteValue.Value = title;

                parameterValues.Add(parameterDiscreteValue);

                // ReportTitle must exist in InterChsPlanReport.rpt. Its value list is replaced by
                // the one that holds the title.
                CrystalDecisions.Shared.ParameterField parameterFieldTitle = parameterFields["ReportTitle"];
                parameterFieldTitle.CurrentValues = parameterValues;

                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueCompany = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValueCompany.Value = RegisterInfo.Drugstore;
                // Company gets the same RegisterInfo.Drugstore text as in the western purchase
                // plan.
                parameterFields["Company"].CurrentValues.Add(parameterDiscreteValueCompany);

                _Completed(50);

                // Names come from BaseInfo with MdsType 'Z', and the area takes the place of the
                // factory. Paying is Price*Count.
                reportDocument.SetDataSource(SQLHelper.ExecuteDataTable(@"SELECT (SELECT Name
                FROM BaseInfo
                WHERE (MdsType = 'Z' AND NodeType = 'FL' AND Code = InterChsPlan.TypeCode)) AS Type,
                                     (SELECT Name
                                        FROM BaseInfo
                                        WHERE (MdsType = 'Z' AND NodeType = 'DW' AND 
                                         Code = InterChsPlan.UnitCode)) AS Unit,
                                     (SELECT Name
                                        FROM BaseInfo
                                        WHERE (MdsType = 'Z' AND NodeType = 'CD' AND 
                                             Code = InterChsPlan.ProductionAreaCode)) AS ProductionArea,
                                     (SELECT Name
                                        FROM BaseInfo
                                        WHERE (MdsType = 'Z' AND NodeType = 'GY' AND 
                                         Code = InterChsPlan.SupplyFactoryCode)) AS SupplyFactory, 
                                     InDate , Name, Price, [Count], Standards, TypeCode, (Price * [Count]) 
                                    AS Paying
                                    FROM InterChsPlan",null));

                _Completed(75);

                // The plan list opens with its group tree shown, like the other list reports.
                Show(title, true);
            }
            catch (Exception ex)
            {
                // When the failure comes after the new document was stored, Dispose closes that
                // document. A failure before that point closes whatever the field held from the
                // previous report.
                Dispose();
                // A failure ends the progress at 100, as it does in every report method of this
                // class.
                _Completed(100);
                throw ex;
            }
        }

        /// <summary>
        /// 药品库存明细报表
        /// </summary>
        public static void MdcRoomReport(GBMMS_PaperSize paperSize)
        {
            // Builds the western-medicine stock list with a drill-down into batch rows. Progress
            // runs 0, 5, 10, 20, 30, 40 and 50, then 75.
            try
            {
                _Completed(0);

                CurReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();

                // Each call creates a new viewer, so the drill-down handler is attached once per
                // viewer and never stacks.
                CurReportViewer.DrillDownSubreport += new CrystalDecisions.Windows.Forms.DrillSubreportEventHandler(MdcRoom_DrillDownSubreport);

                string title = "药品库存清单";
                reportDocument = new ReportDocument();

                _Completed(5);

                // MdcRoomReport.rpt has to contain at least one subreport, because the drill-down
                // handler fills Subreports[0] of this document.
                reportDocument.Load(GetReportPath(paperSize) + "MdcRoomReport.rpt");
                _Completed(10);

                // Here the document is attached before the printer is changed. Both refer to one
                // ReportDocument object, so for the document it makes no difference whether the
                // printer is set before or after attaching it.
                CurReportViewer.ReportSource = reportDocument;

                if (SysDispositionFCD.ReportPrinter != "默认打印机")
                {
                    reportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                    if (SysDispositionFCD.A4_RawKind > -1)
                        reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)SysDispositionFCD.A4_RawKind;
                }

                _Completed(20);
                // The parameter fields are read from the viewer now that it holds this document.
                CrystalDecisions.Shared.ParameterFields parameterFields = CurReportViewer.ParameterFieldInfo;
                _Completed(30);

                CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValue.Value = title;
                parameterValues.Add(parameterDiscreteValue);

                _Completed(40);
                // ReportTitle receives the stock-list title. The batch subreport is not given any
                // parameters here.
                CrystalDecisions.Shared.ParameterField parameterFieldTitle = parameterFields["ReportTitle"];
                parameterFieldTitle.CurrentValues = parameterValues;

                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueCompany = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValueCompany.Value = RegisterInfo.Drugstore;
                parameterFields["Company"].CurrentValues.Add(parameterDiscreteValueCompany);

                _Completed(50);

                // The price, expiry date and supplier come from the newest batch by InStorageDate.
                // Count and Cost add up every batch. For example, batches of 3 at 2.50 and 4 at
                // 3.00 give COUNT 7 and Cost 19.50. Unsold items (IsUnSell not 0) are left out.
                reportDocument.SetDataSource(SQLHelper.ExecuteDataTable(@"SELECT (SELECT Name 
                                      FROM BaseInfo 
                                      WHERE (MdsType = 'X' AND NodeType = 'FL' AND 
                                      Code = MdcRoom.TypeCode)) AS Type,
                                      (SELECT Name 
                                      FROM BaseInfo 
                                      WHERE (MdsType = 'X' AND NodeType = 'DW' AND 
                                      Code = MdcRoom.UnitCode)) AS Unit,
                                      (SELECT Name 
                                      FROM BaseInfo 
                                      WHERE (MdsType = 'X' AND NodeType = 'SC' AND 
                                      Code = MdcRoom.ProductionFactoryCode)) AS ProductionFactory,
                                      (SELECT TOP 1 InPrice 
                                      FROM MdcBatch 
                                      WHERE MdcBatch.BarCode = MdcRoom.BarCode
                                      ORDER BY InStorageDate DESC) AS InPrice,
                                      (SELECT TOP 1 iif(format(EffectiveDate,'YYYY-MM-DD')='1753-01-01'  or cstr(EffectiveDate)='1753-1-1','' ,cstr(EffectiveDate)) as EffectiveDate 
                                      FROM MdcBatch 
                                      WHERE MdcBatch.BarCode = MdcRoom.BarCode
                                      ORDER BY InStorageDate DESC) AS EffectiveDate,
                                      (SELECT Name 
                                      FROM BaseInfo
                                      WHERE (MdsType = 'X' AND NodeType = 'GY' AND 
                                      Code =
                                      (SELECT TOP 1 SupplyFactoryCode 
                                      FROM MdcBatch
                                      WHERE MdcBatch.BarCode = MdcRoom.BarCode
                                      ORDER BY InStorageDate DESC))) AS SupplyFactory,
                                      (SELECT SUM(COUNT) 
                                      FROM MdcBatch 
                                      WHERE MdcBatch.BarCode = MdcRoom.BarCode) AS [COUNT],
                                    (SELECT SUM(COUNT * InPrice) 
                                    FROM MdcBatch 
                                    WHERE MdcBatch.BarCode = MdcRoom.BarCode) AS Cost, BarCode, Name, LicenseTitle, Standards 
                                    FROM MdcRoom WHERE IsUnSell = 0",null));
               
                // Progress reaches 75 once the main rows are bound. The subreport rows are loaded
                // only later, on a drill-down click.
                _Completed(75);

                // The list opens with its group tree shown. The drill-down handler attached
                // earlier stays bound to this viewer for as long as the window lives.
                Show(title, true);
            }
            catch (Exception ex)
            {
                Dispose();
                _Completed(100);
                throw ex;
            }
        }

        /// <summary>
        /// MdcRoom_DrillDownSubreport事件
        /// </summary>
        private static void MdcRoom_DrillDownSubreport(object source, CrystalDecisions.Windows.Forms.DrillSubreportEventArgs e)
        {
            // A date of 1753-01-01 is shown blank. Both text forms are tested because cstr can
            // produce either '1753-01-01' or '1753-1-1' depending on the system date format.
            string sql = @"SELECT iif( cstr(ProductionDate)='1753-01-01' or cstr(ProductionDate)='1753-1-1','' ,cstr(ProductionDate)) as ProductionDate , 
                           iif( cstr(EffectiveDate)='1753-01-01'  or cstr(EffectiveDate)='1753-1-1','' ,cstr(EffectiveDate)) as EffectiveDate ,
                            InStorageDate ,BarCode, InPrice, BatchNumber, 
                           [Count], InCount,InPrice*[Count] as Cost FROM MdcBatch";
            // The document is read back from the viewer that raised the drill-down. Subreport 0 is
            // then given every batch row, with no filter in this query.
            ReportDocument clicked = ((CrystalDecisions.Windows.Forms.CrystalReportViewer)((Control)source).Parent).ReportSource as ReportDocument;
            // The batch query runs again on every drill-down, so repeated clicks read fresh rows
            // each time. This handler has no try of its own, so an error here does not pass
            // through Dispose or the progress events.
            clicked.Subreports[0].SetDataSource(SQLHelper.ExecuteDataTable(sql, null));
        }

        /// <summary>
        /// MdcChsRoom_DrillDownSubreport事件
        /// </summary>
        private static void MdcChsRoom_DrillDownSubreport(object source, CrystalDecisions.Windows.Forms.DrillSubreportEventArgs e)
        {
            // Cost is inPrice times Count for each batch row. For example, 3.20*5 = 16.00.
            string sql = @"SELECT   InStorageDate, ID,InPrice,[Count],InCount,(inPrice*[Count]) as Cost   FROM MdcChsBatch";
            // The document is read back from the viewer, and subreport 0 receives every
            // Chinese-medicine batch row without a filter.
            ReportDocument clicked = ((CrystalDecisions.Windows.Forms.CrystalReportViewer)((Control)source).Parent).ReportSource as ReportDocument;
            // This uses the one-argument ExecuteDataTable overload, whereas the western handler
            // passes null for the parameters. Neither query has any ? marks to bind.
            clicked.Subreports[0].SetDataSource(SQLHelper.ExecuteDataTable(sql));
        }

        /// <summary>
        /// 中药库存明细报表
        /// </summary>
        public static void MdcChsRoomReport(GBMMS_PaperSize paperSize)
        {
            // Progress 0 is sent before the try. An exception thrown by a progress handler at this
            // point therefore reaches the caller without Dispose or the forced 100.
            _Completed(0);
            try
            {
                CurReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                string title = "中药库存清单";

                // The handler is attached to the viewer created just above, so one viewer has one
                // subscription.
                CurReportViewer.DrillDownSubreport += new CrystalDecisions.Windows.Forms.DrillSubreportEventHandler(MdcChsRoom_DrillDownSubreport);
                // The document field is set after the viewer and its handler are ready and before
                // Load, so a load failure is closed in the catch.
                reportDocument = new ReportDocument();

                _Completed(5);
                // MdcChsRoomReport.rpt must provide the subreport that
                // MdcChsRoom_DrillDownSubreport fills as Subreports[0].
                reportDocument.Load(GetReportPath(paperSize) + "MdcChsRoomReport.rpt");

                // Progress jumps from 5 to 15 here, and this method never reports 10.
                _Completed(15);

                if (SysDispositionFCD.ReportPrinter != "默认打印机")
                {
                    reportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                    if (SysDispositionFCD.A4_RawKind > -1)
                        reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)SysDispositionFCD.A4_RawKind;
                }


                _Completed(20);

                // Here the document is attached after the printer change, unlike in MdcRoomReport.
                // Either order gives the same result, because both settings touch one document
                // object.
                CurReportViewer.ReportSource = reportDocument;
                CrystalDecisions.Shared.ParameterFields parameterFields = CurReportViewer.ParameterFieldInfo;

                CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
                _Completed(30);
                parameterDiscreteValue.Value = title;
                parameterValues.Add(parameterDiscreteValue);

                _Completed(40);

                CrystalDecisions.Shared.ParameterField parameterFieldTitle = parameterFields["ReportTitle"];
                parameterFieldTitle.CurrentValues = parameterValues;

                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueCompany = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValueCompany.Value = RegisterInfo.Drugstore;
                parameterFields["Company"].CurrentValues.Add(parameterDiscreteValueCompany);

                _Completed(50);

                // The price and supplier come from the newest batch, while count and cost are
                // summed over all batches of the ID. IsUnSell rows are left out.
                reportDocument.SetDataSource(SQLHelper.ExecuteDataTable(@"SELECT (SELECT Name 
                                    FROM BaseInfo 
                                    WHERE (MdsType = 'Z' AND NodeType = 'FL' AND 
                     Code = MdcChsRoom.TypeCode)) AS Type,
                                    (SELECT Name
                                    FROM BaseInfo
                                    WHERE (MdsType = 'Z' AND NodeType = 'DW' AND 
                     Code = MdcChsRoom.UnitCode)) AS Unit,
                                    (SELECT Name
                                    FROM BaseInfo
                                    WHERE (MdsType = 'Z' AND NodeType = 'CD' AND 
                     Code = MdcChsRoom.ProductionAreaCode)) AS ProductionArea,
                                    (SELECT TOP 1 InPrice
                                    FROM MdcChsBatch
                                    WHERE MdcChsBatch.ID = MdcChsRoom.ID
                                    ORDER BY InStorageDate DESC) AS InPrice,
                                    (SELECT Name
                                    FROM BaseInfo
                                    WHERE (MdsType = 'Z' AND NodeType = 'GY' AND 
                     Code =
                    (SELECT TOP 1 SupplyFactoryCode
                                   FROM MdcChsBatch
                                   WHERE MdcChsBatch.ID = MdcChsRoom.ID
                                   ORDER BY InStorageDate DESC))) AS SupplyFactory,
                                    (SELECT SUM(COUNT)
                                    FROM MdcChsBatch
                                    WHERE MdcChsBatch.ID = MdcChsRoom.ID) AS [COUNT],
                                    (SELECT SUM(COUNT * InPrice)
                                    FROM MdcChsBatch
                                    WHERE MdcChsBatch.ID = MdcChsRoom.ID) AS Cost, ID, Name, Standards
                             FROM MdcChsRoom WHERE IsUnSell = 0", null));

                _Completed(75);

                // The list opens with its group tree, and the viewer keeps the drill-down handler
                // for Chinese-medicine batches.
                Show(title, true);
            }
            catch (Exception ex)
            {
                Dispose();
                _Completed(100);
                throw ex;
            }
        }

        /// <summary>
        /// 药品盘点明细报表
        /// </summary>
        public static void CheckMdcStorageReport(GBMMS_PaperSize paperSize, DateTime start, DateTime end, DataTable chkTable)
        {
            // As in the Chinese stock report, progress 0 is sent outside the try.
            _Completed(0);
            try
            {
                CurReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                // The title depends only on whether chkTable is null. The table's contents play no
                // part in it.
                string title = "药品盘点明细报表";

                // A non-null chkTable switches the method to the plan layout and plan title. That
                // table then becomes the data source instead of the query.
                if (chkTable != null)
                {
                    title = "药品盘点计划报表";
                }
                reportDocument = new ReportDocument();

                _Completed(5);
                // chkTable is tested again to pick the layout. The plan layout and the plan title
                // always go together, because both tests use the same null check.
                if (chkTable != null)
                {
                    reportDocument.Load(GetReportPath(paperSize) + "CheckMdcStoragePlanReport.rpt");

                }
                else
                {
                    // Without a plan table the detail layout is used, and its rows come from the
                    // retail query further down.
                    reportDocument.Load(GetReportPath(paperSize) + "CheckMdcStorageReport.rpt");                  

                }

                _Completed(10);

                if (SysDispositionFCD.ReportPrinter != "默认打印机")
                {
                    reportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                    if (SysDispositionFCD.A4_RawKind > -1)
                        reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)SysDispositionFCD.A4_RawKind;
                }

                _Completed(20);

                CurReportViewer.ReportSource = reportDocument;
                CrystalDecisions.Shared.ParameterFields parameterFields = CurReportViewer.ParameterFieldInfo;

                _Completed(30);
                CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValue.Value = title;
                parameterValues.Add(parameterDiscreteValue);

                _Completed(40);

                CrystalDecisions.Shared.ParameterField parameterFieldTitle = parameterFields["ReportTitle"];
                parameterFieldTitle.CurrentValues = parameterValues;

                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueStartDate = new CrystalDecisions.Shared.ParameterDiscreteValue();
                // .Date drops the time of day, so a start given with a time prints as the bare
                // day. This text is for display only and filters nothing.
                parameterDiscreteValueStartDate.Value = start.Date.ToString(DATE_FOMAT);
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueEndDate = new CrystalDecisions.Shared.ParameterDiscreteValue();
                // The end parameter shows the chosen end day itself, while the query below runs up
                // to, but not including, the following day.
                parameterDiscreteValueEndDate.Value = end.Date.ToString(DATE_FOMAT);

                // Both date parameters are filled whichever layout was loaded, so both the plan
                // and the detail layout must define @StartDate and @EndDate.
                parameterFields["@StartDate"].CurrentValues.Add(parameterDiscreteValueStartDate);
                parameterFields["@EndDate"].CurrentValues.Add(parameterDiscreteValueEndDate);

                // In the query branch, RetailDate must fall on or after start's day and before the
                // day after end. A start on day 3 and an end on day 5 therefore cover all of days
                // 3, 4 and 5. Both limits are written into the SQL through DateTime.ToString and
                // read back by cdate, so they follow the machine's date format.
                _Completed(50);

                // The plan table must have the columns that CheckMdcStoragePlanReport.rpt expects.
                // It is bound as given, without any checking.
                if (chkTable != null)
                {
                    // With a plan table the dates appear only as printed parameters. Nothing in
                    // this branch filters the table by them.
                    reportDocument.SetDataSource(chkTable);
                }
                else
                {

                    // This is stock-check data from retail rows whose consumption ID starts with P
                    // and whose count is not 0. Barcodes ending in '*' are skipped. CheckCount is
                    // the negated retail count, so a row with count -3 reads +3.
                    reportDocument.SetDataSource(SQLHelper.ExecuteDataTable(string.Format(@"SELECT(select Name from BaseInfo Where (MdsType='X' and NodeType='FL' and Code=MdcRoom.TypeCode)) as Type,
                                                       (select Name from BaseInfo Where (MdsType='X' and NodeType='DW' and Code=MdcRoom.UnitCode)) as Unit,
                                                       (select Name from BaseInfo Where (MdsType='X' and NodeType='SC' and Code=MdcRoom.ProductionFactoryCode)) as ProductionFactory , InPrice , OutPrice
                                                      ,(select top 1 SupplyFactoryCode from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode order by InStorageDate desc)  as SupplyFactoryCode
                                                        ,(select top 1 InStorageDate from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode order by InStorageDate desc)  as InStorageDate
                                                       ,(select top 1 iif( format(EffectiveDate,'YYYY-MM-DD')='1753-01-01' ,'' ,cstr(EffectiveDate)) as EffectiveDate from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode order by InStorageDate desc)  as EffectiveDate
                                                       ,(select Name from BaseInfo Where (MdsType='X' and NodeType='GY' and Code=(select top 1 SupplyFactoryCode from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode order by InStorageDate desc))) as SupplyFactory
                                                      ,(select sum(Count) from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode)  as [Count] ,MdcRoom.BarCode,Name
                                                      ,TypeCode,ChsCode,MdcRoom.UnitCode,LicenseTitle,Standards,ProductionFactoryCode,-Retail.[Count] as CheckCount,  Retail.RetailDate
                                                      , Retail.ConsumptionID, Consumption.Worker,-InPrice*Retail.[Count]  as CheckInPrice,-OutPrice*Retail.[Count] as CheckOutPrice
                                              FROM ((Consumption RIGHT OUTER JOIN  Retail ON Consumption.ID = Retail.ConsumptionID) LEFT OUTER JOIN
                                              MdcRoom ON Retail.BarCode = MdcRoom.BarCode)
                                              where IsUnSell=0 and Retail.BarCode not like '%*' and Retail.[Count]<>0  and Retail.ConsumptionID like 'P%' and RetailDate>=cdate('{0}') and RetailDate<cdate('{1}') order by TypeCode,MdcRoom.BarCode"
                          , start.Date.ToString(), end.Date.AddDays(1).ToString())));
                }
                // The data is bound by now in either branch. In the query branch, retail rows
                // whose barcode has no MdcRoom row are dropped by the IsUnSell test, because the
                // left join leaves IsUnSell null for them and null never equals 0.
                _Completed(75);
                // true shows the group tree for both the plan and the detail layout.
                Show(title, true);
            }
            catch (Exception ex)
            {
                Dispose();
                _Completed(100);
                throw ex;
            }
        }

        /// <summary>
        /// 中药盘点明细报表
        /// </summary>
        public static void CheckMdcChsStorageReport(GBMMS_PaperSize paperSize, DateTime start, DateTime end, DataTable chkTable)
        {
            // This works like CheckMdcStorageReport for Chinese medicine. It uses the same
            // chkTable switch, the @StartDate and @EndDate parameters and the half-open date
            // range, with RetailChs rows keyed by ChsMdcID.
            _Completed(0);
            try
            {
                CurReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                string title = "中药盘点明细报表";
                if (chkTable != null)
                {
                    title = "中药盘点计划报表";
                }
                reportDocument = new ReportDocument();

                _Completed(5);
                if (chkTable != null)
                {
                    // This is the plan layout, used for a table supplied by the caller.
                    reportDocument.Load(GetReportPath(paperSize) + "CheckMdcChsStoragePlanReport.rpt");

                }
                else
                {
                    // This is the detail layout, fed by the RetailChs query below.
                    reportDocument.Load(GetReportPath(paperSize) + "CheckMdcChsStorageReport.rpt");
                }

                // This method reports 15 after loading, not 10.
                _Completed(15);
                if (SysDispositionFCD.ReportPrinter != "默认打印机")
                {
                    reportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                    if (SysDispositionFCD.A4_RawKind > -1)
                        reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)SysDispositionFCD.A4_RawKind;
                }

                _Completed(20);
                CurReportViewer.ReportSource = reportDocument;
                CrystalDecisions.Shared.ParameterFields parameterFields = CurReportViewer.ParameterFieldInfo;

                CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
                _Completed(30);
                parameterDiscreteValue.Value = title;
                parameterValues.Add(parameterDiscreteValue);

                _Completed(40);

                CrystalDecisions.Shared.ParameterField parameterFieldTitle = parameterFields["ReportTitle"];
                parameterFieldTitle.CurrentValues = parameterValues;

                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueStartDate = new CrystalDecisions.Shared.ParameterDiscreteValue();
                // Only the day part is printed. The end text is the end day, even though the query
                // reaches to the end of that day.
                parameterDiscreteValueStartDate.Value = start.Date.ToString(DATE_FOMAT);
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueEndDate = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValueEndDate.Value = end.Date.ToString(DATE_FOMAT);

                // Both date fields are filled before the branch, so either layout must define
                // them.
                parameterFields["@StartDate"].CurrentValues.Add(parameterDiscreteValueStartDate);
                parameterFields["@EndDate"].CurrentValues.Add(parameterDiscreteValueEndDate);

                _Completed(50);

                if (chkTable != null)
                {
                    // The plan table is bound as given and must match the columns of
                    // CheckMdcChsStoragePlanReport.rpt.
                    reportDocument.SetDataSource(chkTable);

                }
                else
                {
                    // This follows the western check query but is keyed by ChsMdcID. CheckCount
                    // and the price columns use the negated RetailChs count.
                    reportDocument.SetDataSource(SQLHelper.ExecuteDataTable(string.Format(@"SELECT(select Name from BaseInfo Where (MdsType='Z' and NodeType='FL' and Code=MdcChsRoom.TypeCode)) as Type,
                                                       (select Name from BaseInfo Where (MdsType='Z' and NodeType='DW' and Code=MdcChsRoom.UnitCode)) as Unit,
                                                       (select Name from BaseInfo Where (MdsType='Z' and NodeType='CD' and Code=MdcChsRoom.ProductionAreaCode)) as ProductionArea
                                                      , InPrice  , OutPrice 
                                                      ,(select top 1 InStorageDate from MdcChsBatch where MdcChsBatch.ID=MdcChsRoom.ID order by InStorageDate desc)  as InStorageDate
                                                      ,(select top 1 SupplyFactoryCode from MdcChsBatch where MdcChsBatch.ID=MdcChsRoom.ID order by InStorageDate desc)  as SupplyFactoryCode                                                         
                                                      ,(select Name from BaseInfo Where (MdsType='Z' and NodeType='GY' and Code=(select top 1 SupplyFactoryCode from MdcChsBatch where MdcChsBatch.ID=MdcChsRoom.ID order by InStorageDate desc))) as SupplyFactory
                                                      ,(select sum(Count) from MdcChsBatch where MdcChsBatch.ID=MdcChsRoom.ID)  as [Count],-RetailChs.[Count] as CheckCount,-RetailChs.[Count]*InPrice as CheckInPrice,-RetailChs.[Count]*OutPrice as CheckOutPrice
                                                      ,MdcChsRoom.[ID],Name,TypeCode,ChsCode,MdcChsRoom.UnitCode,Standards,ProductionAreaCode,MinStorage,MaxStorage ,Consumption.Worker,RetailChs.RetailDate   ,RetailChs.ConsumptionID                                         
                                                      FROM ((Consumption RIGHT OUTER JOIN RetailChs ON  Consumption.ID = RetailChs.ConsumptionID) LEFT OUTER JOIN MdcChsRoom ON RetailChs.ChsMdcID = MdcChsRoom.ID)
                                                      where IsUnSell=0  and RetailChs.ChsMdcID not like '%*' and RetailChs.[Count]<>0 and  RetailChs.ConsumptionID like 'P%' and RetailDate>=cdate('{0}') and RetailDate<cdate('{1}')   order by TypeCode,MdcChsRoom.ID"
                       , start.Date.ToString(), end.Date.AddDays(1).ToString())));
                }
                // In the query branch, IsUnSell=0 removes retail rows with no MdcChsRoom match,
                // because the left join leaves IsUnSell null for them. The rows come ordered by
                // type code and then by item ID.
                _Completed(75);
                Show(title, true);
            }
            catch (Exception ex)
            {
                Dispose();
                _Completed(100);
                throw ex;
            }
        }

        /// <summary>
        /// 药品出库报表
        /// </summary>     
        public static void OutMdcStorageReport(GBMMS_PaperSize paperSize, string id)
        {

            // Each retail row is matched to its incoming batch by barcode and storage date. Pay is
            // OutPrice*Count, so 12.00*2 = 24.00. The consumption ID is the single parameter.
            string sql = @" select  
                                (  SELECT Name FROM BaseInfo WHERE 
                                 MdsType = 'X' AND NodeType = 'FL' AND Code = InStorageHistory.TypeCode) 
                                 AS Type,
                                 (SELECT Name FROM BaseInfo WHERE MdsType = 'X' AND NodeType = 'DW' AND 
                                 Code = InStorageHistory.UnitCode) AS Unit,
                                 (SELECT Name FROM BaseInfo WHERE MdsType = 'X' AND NodeType = 'SC' AND 
                                 Code = InStorageHistory.ProductionFactoryCode) AS ProductionFactory,
                                                                    InPrice,
                                                                   Retail.InStorageDate,
                                                                      ( iif( format(EffectiveDate,'YYYY-MM-DD')='1753-01-01','' ,cstr(EffectiveDate)) ) AS EffectiveDate,
                                                                      ( iif( format(ProductionDate,'YYYY-MM-DD')='1753-01-01','' ,cstr(ProductionDate))  ) AS ProductionDate,
                                                                     BatchNumber,
                                 (SELECT Name FROM BaseInfo WHERE MdsType = 'X' AND NodeType = 'GY' AND 
                                 Code =SupplyFactoryCode) AS SupplyFactory,                                     
                                 (SELECT Name FROM BaseInfo WHERE MdsType = 'X' AND NodeType = 'JX' AND 
                                  Code = DrugFormCode) AS DrugForm, DrugFormCode, 
                                                                      Retail.BarCode, Name, TypeCode, ChsCode, Retail.UnitCode, LicenseTitle, 
                                                                       Standards, ProductionFactoryCode, Retail.OutPrice, 
                                                                      Retail.Count as SellCount, 
                                                                       (Retail.OutPrice * Retail.Count) AS Pay
                                 from  Retail,InStorageHistory where Retail.InStorageDate=InStorageHistory.InStorageDate and Retail.BarCode=InStorageHistory.BarCode and ConsumptionID=?";

            // This looks up the contact-shop name for the consumption, with MdsType 'X' and
            // NodeType 'WL'. If several OutContactShop rows exist, only the first row read below
            // is used.
            string shop = @" select (SELECT Name   FROM BaseInfo  WHERE MdsType = 'X' AND NodeType = 'WL' AND Code =ContactShopCode) AS ContactShop  from  OutContactShop WHERE ConsumptionID=?";

            // The out-type code is '0000' followed by characters 3 and 4 of the consumption ID.
            // For an ID like "AB07..." that gives the code '000007'.
            string outType = @" select Name as OutStorageName from BaseInfo Where (MdsType='C' and NodeType='CK'
                                             and Code='0000'+mid(?,3,2)) ";

            // Progress 0 is sent after the three SQL strings are built and before the try.
            _Completed(0);

            try
            {
                CurReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                string title = "药品出库报表";
                reportDocument = new ReportDocument();

                _Completed(5);

                // Both OutMdcStorageReport overloads load the same OutMdcStorageReport.rpt. They
                // differ in where the out type, the shop and the rows come from.
                reportDocument.Load(GetReportPath(paperSize) + "OutMdcStorageReport.rpt");

                _Completed(10);

                if (SysDispositionFCD.ReportPrinter != "默认打印机")
                {
                    reportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                    if (SysDispositionFCD.A4_RawKind > -1)
                        reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)SysDispositionFCD.A4_RawKind;
                }

                _Completed(20);

                CurReportViewer.ReportSource = reportDocument;
                CrystalDecisions.Shared.ParameterFields parameterFields = CurReportViewer.ParameterFieldInfo;

                _Completed(30);

                CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValue.Value = title;
                parameterValues.Add(parameterDiscreteValue);

                _Completed(40);

                CrystalDecisions.Shared.ParameterField parameterFieldTitle = parameterFields["ReportTitle"];
                parameterFieldTitle.CurrentValues = parameterValues;

                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueCompany = new CrystalDecisions.Shared.ParameterDiscreteValue();
                // The ID parameter prints the consumption id exactly as it was passed in.
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueid = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValueid.Value = id;
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueOutType = new CrystalDecisions.Shared.ParameterDiscreteValue();
                // The out-type and shop values stay empty until the two lookups that follow fill
                // them. Those lookups run before any parameter is set.
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueShop = new CrystalDecisions.Shared.ParameterDiscreteValue();

                // The shop name is optional. With no row the parameter is set to an empty string.
                DataTable dt = SQLHelper.ExecuteDataTable(shop, CreateParameters(id));

                // Only the first row of the shop lookup is read.
                if (dt.Rows.Count > 0)
                {
                    // A database null arrives as DBNull, not null, so this branch runs and
                    // ToString gives an empty string.
                    if (dt.Rows[0]["ContactShop"] != null)
                    {
                        parameterDiscreteValueShop.Value = dt.Rows[0]["ContactShop"].ToString();
                    }
                    else
                    {
                        parameterDiscreteValueShop.Value = "";
                    }
                }
                else
                {
                    // When there is no OutContactShop row for this consumption, the shop text is
                    // empty.
                    parameterDiscreteValueShop.Value = "";
                }

                // The same id is bound again because each query needs its own parameter array.
                dt = SQLHelper.ExecuteDataTable(outType, CreateParameters(id));

                // The out-type lookup is read the same way: first row only, and an empty string
                // when BaseInfo has no row for the derived code.
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["OutStorageName"] != null)
                    {
                        // A DBNull name also ends up as an empty string through ToString.
                        parameterDiscreteValueOutType.Value = dt.Rows[0]["OutStorageName"].ToString();
                    }
                    else
                    {
                        parameterDiscreteValueOutType.Value = "";
                    }
                }
                else
                {
                    parameterDiscreteValueOutType.Value = "";
                }
                parameterDiscreteValueCompany.Value = RegisterInfo.Drugstore;

                // This layout takes four parameters: Company, ID, OutType and ConnectShop. Each
                // value is appended to that field's list.
                parameterFields["Company"].CurrentValues.Add(parameterDiscreteValueCompany);
                parameterFields["ID"].CurrentValues.Add(parameterDiscreteValueid);
                parameterFields["OutType"].CurrentValues.Add(parameterDiscreteValueOutType);
                // The shop name goes into the field called ConnectShop.
                parameterFields["ConnectShop"].CurrentValues.Add(parameterDiscreteValueShop);

                _Completed(50);

                // The main query gets a third parameter array for the same id. Its WHERE clause
                // joins Retail to InStorageHistory on both barcode and storage date, so a retail
                // row with no matching history row is left out.
                reportDocument.SetDataSource(SQLHelper.ExecuteDataTable(sql, CreateParameters(id)));
                _Completed(75);

                // false hides the group tree, so the slip opens without it.
                Show(title, false);
            }
            catch (Exception ex)
            {
                Dispose();
                _Completed(100);
                throw ex;
            }
        }

        /// <summary>
        /// 中药出库报表
        /// </summary>     
        public static void OutMdcChsStorageReport(GBMMS_PaperSize paperSize, string id)
        {
            // Each Chinese-medicine retail row is matched to its incoming batch by ChsMdcID and
            // storage date. Pay is OutPrice*Count.
            string sql = @"select  
                                (  SELECT Name   FROM BaseInfo  WHERE 
                                  MdsType = 'Z' AND NodeType = 'FL' AND Code = InChsStorageHistory.TypeCode) 
                                 AS Type,
                                 (SELECT Name   FROM BaseInfo  WHERE MdsType = 'Z' AND NodeType = 'DW' AND 
                                 Code = InChsStorageHistory.UnitCode) AS Unit,
                                 (SELECT Name   FROM BaseInfo  WHERE MdsType = 'Z' AND NodeType = 'SC' AND 
                                 Code = InChsStorageHistory.ProductionFactoryCode) AS ProductionFactory,
                                 (SELECT Name FROM BaseInfo  WHERE (MdsType = 'Z' AND NodeType = 'CD' AND 
                                  Code = ProductionAreaCode)) AS ProductionArea,                                      
                                                                 InPrice,
                                                                   RetailChs.InStorageDate,
                                                                      ( iif( format(EffectiveDate,'YYYY-MM-DD')='1753-01-01','' ,cstr(EffectiveDate)) ) AS EffectiveDate,
                                                                      ( iif( format(ProductionDate,'YYYY-MM-DD')='1753-01-01','' ,cstr(ProductionDate))  ) AS ProductionDate,
                                                                     BatchNumber,
                                 (SELECT Name FROM BaseInfo  WHERE MdsType = 'Z' AND NodeType = 'GY' AND 
                                 Code =SupplyFactoryCode) AS SupplyFactory,                                     
                                
                                                                      RetailChs.ChsMdcID as ID, Name, TypeCode, ChsCode, RetailChs.UnitCode, 
                                                                       Standards, ProductionFactoryCode, RetailChs.OutPrice, 
                                                                      RetailChs.Count as SellCount, 
                                                                       (RetailChs.OutPrice * RetailChs.Count) AS Pay
                                 from  RetailChs,InChsStorageHistory where RetailChs.InStorageDate=InChsStorageHistory.InStorageDate and RetailChs.ChsMdcID=InChsStorageHistory.ChsMdcID and 
                                ConsumptionID=?";

            // The shop lookup for Chinese medicine uses MdsType 'Z' with NodeType 'WL' and the
            // same consumption id.
            string shop = @" select (SELECT Name   FROM BaseInfo  WHERE MdsType = 'Z' AND NodeType = 'WL' AND Code =ContactShopCode) AS ContactShop  
                                            from  OutContactShop WHERE ConsumptionID=?";

            // The out-type code is '0000' followed by characters 3 and 4 of the consumption ID,
            // the same rule as for the western-medicine slip.
            string outType = @" select Name as OutStorageName from BaseInfo Where (MdsType='C' and NodeType='CK'
                                             and Code='0000'+mid(?,3,2)) ";

            // Here progress 0 is inside the try, unlike in the western slip.
            try
            {
                _Completed(0);
                CurReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                string title = "中药出库报表";
                reportDocument = new ReportDocument();

                _Completed(5);

                // This loads OutMdcChsStorageReport.rpt, the layout shared with the four-argument
                // overload.
                reportDocument.Load(GetReportPath(paperSize) + "OutMdcChsStorageReport.rpt");
                _Completed(10);
                if (SysDispositionFCD.ReportPrinter != "默认打印机")
                {
                    reportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                    if (SysDispositionFCD.A4_RawKind > -1)
                        reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)SysDispositionFCD.A4_RawKind;
                }

                _Completed(20);

                CurReportViewer.ReportSource = reportDocument;
                CrystalDecisions.Shared.ParameterFields parameterFields = CurReportViewer.ParameterFieldInfo;

                _Completed(30);

                CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValue.Value = title;
                parameterValues.Add(parameterDiscreteValue);

                _Completed(40);

                CrystalDecisions.Shared.ParameterField parameterFieldTitle = parameterFields["ReportTitle"];
                parameterFieldTitle.CurrentValues = parameterValues;

                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueCompany = new CrystalDecisions.Shared.ParameterDiscreteValue();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueid = new CrystalDecisions.Shared.ParameterDiscreteValue();
                // The consumption id is printed as it was given.
                parameterDiscreteValueid.Value = id;
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueOutType = new CrystalDecisions.Shared.ParameterDiscreteValue();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueShop = new CrystalDecisions.Shared.ParameterDiscreteValue();

                // This is the first of three OleDb calls for this slip, and each call gets its own
                // array from CreateParameters.
                DataTable dt = SQLHelper.ExecuteDataTable(shop, CreateParameters(id));

                if (dt.Rows.Count > 0)
                {
                    // A DBNull name passes the check and turns into an empty string through
                    // ToString.
                    if (dt.Rows[0]["ContactShop"] != null)
                    {
                        parameterDiscreteValueShop.Value = dt.Rows[0]["ContactShop"].ToString();
                    }
                    else
                    {
                        parameterDiscreteValueShop.Value = "";
                    }
                }
                else
                {
                    // When there is no contact-shop row, the shop text is empty.
                    parameterDiscreteValueShop.Value = "";
                }

                // The out-type code is built from the id inside the SQL, so the id is bound once
                // more here.
                dt = SQLHelper.ExecuteDataTable(outType, CreateParameters(id));

                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["OutStorageName"] != null)
                    {
                        parameterDiscreteValueOutType.Value = dt.Rows[0]["OutStorageName"].ToString();
                    }
                    else
                    {
                        parameterDiscreteValueOutType.Value = "";
                    }
                }
                else
                {
                    // When BaseInfo has no match for the derived code, OutType is left empty.
                    parameterDiscreteValueOutType.Value = "";
                }
                parameterDiscreteValueCompany.Value = RegisterInfo.Drugstore;

                parameterFields["Company"].CurrentValues.Add(parameterDiscreteValueCompany);
                parameterFields["ID"].CurrentValues.Add(parameterDiscreteValueid);
                parameterFields["OutType"].CurrentValues.Add(parameterDiscreteValueOutType);
                // The parameter names must match the layout: Company, ID, OutType and ConnectShop.
                parameterFields["ConnectShop"].CurrentValues.Add(parameterDiscreteValueShop);


                _Completed(50);

                // The main query binds the id a third time. A RetailChs row with no
                // InChsStorageHistory row for the same ChsMdcID and storage date is dropped. For
                // example, Pay is 6.00*3 = 18.00.
                reportDocument.SetDataSource(SQLHelper.ExecuteDataTable(sql, CreateParameters(id)));

                _Completed(75);

                // The slip opens without a group tree, as the western slip does.
                Show(title, false);
            }
            catch (Exception ex)
            {
                Dispose();
                _Completed(100);
                throw ex;
            }
        }

        /// <summary>
        /// 药品出库报表
        /// </summary>
        public static void OutMdcStorageReport(GBMMS_PaperSize paperSize, string id, string outType, string shop)
        {
            // This overload takes the out type and shop text from the caller, so no lookup queries
            // run. Its progress 0 sits outside the try.
            _Completed(0);
            try
            {
                CurReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                string title = "药品出库报表";
                reportDocument = new ReportDocument();

                _Completed(5);

                reportDocument.Load(GetReportPath(paperSize) + "OutMdcStorageReport.rpt");
                _Completed(10);
                if (SysDispositionFCD.ReportPrinter != "默认打印机")
                {
                    reportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                    if (SysDispositionFCD.A4_RawKind > -1)
                        reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)SysDispositionFCD.A4_RawKind;
                }

                _Completed(20);

                CurReportViewer.ReportSource = reportDocument;
                CrystalDecisions.Shared.ParameterFields parameterFields = CurReportViewer.ParameterFieldInfo;
                _Completed(30);

                CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValue.Value = title;
                parameterValues.Add(parameterDiscreteValue);

                _Completed(40);

                CrystalDecisions.Shared.ParameterField parameterFieldTitle = parameterFields["ReportTitle"];
                parameterFieldTitle.CurrentValues = parameterValues;

                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueCompany = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValueCompany.Value = RegisterInfo.Drugstore;
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueId = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValueId.Value = id;
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueOutType = new CrystalDecisions.Shared.ParameterDiscreteValue();
                // No lookup or defaulting is applied here. The caller's outType and shop strings
                // reach the layout unchanged.
                parameterDiscreteValueOutType.Value = outType;
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueShop = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValueShop.Value = shop;

                parameterFields["Company"].CurrentValues.Add(parameterDiscreteValueCompany);
                parameterFields["ID"].CurrentValues.Add(parameterDiscreteValueId);
                parameterFields["OutType"].CurrentValues.Add(parameterDiscreteValueOutType);
                parameterFields["ConnectShop"].CurrentValues.Add(parameterDiscreteValueShop);

                _Completed(50);

                // The id, out type and shop arrive as report parameters only. The query reads
                // every row of OutMdcStorage. Batch details use ORDER BY InStorageDate ascending,
                // so they come from the oldest batch.
                reportDocument.SetDataSource(SQLHelper.ExecuteDataTable(@"SELECT (SELECT Name
                                      FROM BaseInfo
                                      WHERE (MdsType = 'X' AND NodeType = 'FL' AND 
                      Code = MdcRoom.TypeCode)) AS Type,
                                      (SELECT Name
                                      FROM BaseInfo
                                      WHERE (MdsType = 'X' AND NodeType = 'DW' AND 
                                       Code = MdcRoom.UnitCode)) AS Unit,
                                      (SELECT Name
                                      FROM BaseInfo
                                      WHERE (MdsType = 'X' AND NodeType = 'SC' AND 
                                       Code = MdcRoom.ProductionFactoryCode)) AS ProductionFactory,
                                      (SELECT TOP 1 InPrice
                                       FROM MdcBatch
                                      WHERE MdcBatch.BarCode = MdcRoom.BarCode
                                      ORDER BY InStorageDate) AS InPrice,
                                      (SELECT TOP 1 SupplyFactoryCode
                                      FROM MdcBatch
                                      WHERE MdcBatch.BarCode = MdcRoom.BarCode
                                      ORDER BY InStorageDate) AS SupplyFactoryCode,
                                      (SELECT TOP 1 InStorageDate
                                      FROM MdcBatch
                                      WHERE MdcBatch.BarCode = MdcRoom.BarCode 
                                      ORDER BY InStorageDate) AS InStorageDate,
                                      (SELECT TOP 1  iif( format(EffectiveDate,'YYYY-MM-DD')='1753-01-01','' ,cstr(EffectiveDate)) as EffectiveDate
                                      FROM MdcBatch
                                      WHERE MdcBatch.BarCode = MdcRoom.BarCode 
                                      ORDER BY InStorageDate ) AS EffectiveDate,
                                      (SELECT TOP 1 iif( format(ProductionDate,'YYYY-MM-DD')='1753-01-01','' ,cstr(ProductionDate)) as ProductionDate 
                                      FROM MdcBatch
                                      WHERE MdcBatch.BarCode = MdcRoom.BarCode
                                      ORDER BY InStorageDate ) AS ProductionDate,
                                      (SELECT TOP 1 BatchNumber
                                      FROM MdcBatch
                                      WHERE MdcBatch.BarCode = MdcRoom.BarCode
                                      ORDER BY InStorageDate ) AS BatchNumber,
                                      (SELECT Name
                                      FROM BaseInfo
                                      WHERE (MdsType = 'X' AND NodeType = 'GY' AND 
                                      Code =
                                      (SELECT TOP 1 SupplyFactoryCode
                                       FROM MdcBatch
                                      WHERE MdcBatch.BarCode = MdcRoom.BarCode
                                      ORDER BY InStorageDate))) AS SupplyFactory,
                                      (SELECT SUM(COUNT)
                                      FROM MdcBatch
                                      WHERE MdcBatch.BarCode = MdcRoom.BarCode) AS [COUNT],
                                      (SELECT Name
                                      FROM BaseInfo
                                      WHERE (MdsType = 'X' AND NodeType = 'JX' AND 
                                      Code = MdcRoom.DrugFormCode)) AS DrugForm, DrugFormCode, 
                                      OutMdcStorage.BarCode, Name, TypeCode, ChsCode, UnitCode, LicenseTitle, 
                                       Standards, ProductionFactoryCode, OutMdcStorage.OutPrice, 
                                      OutMdcStorage.SellCount, 
                                       (OutMdcStorage.OutPrice * OutMdcStorage.SellCount) AS Pay
                                 FROM OutMdcStorage INNER JOIN
                                    MdcRoom ON OutMdcStorage.BarCode = MdcRoom.BarCode",null));

                // In the query just run, OutMdcStorage rows whose barcode has no MdcRoom row are
                // dropped by the inner join. Pay is OutPrice*SellCount, so 8.50*4 = 34.00.
                _Completed(75);

                // false opens the slip without a group tree.
                Show(title, false);
            }
            catch (Exception ex)
            {
                Dispose();
                _Completed(100);
                throw ex;
            }
        }

        /// <summary>
        /// 中药出库报表
        /// </summary>
        public static void OutMdcChsStorageReport(GBMMS_PaperSize paperSize, string id, string outType, string shop)
        {
            // This is the Chinese-medicine counterpart of the overload above. The out type and
            // shop come from the caller, no lookups run, and progress 0 is inside the try.
            try
            {
                _Completed(0);
                CurReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                string title = "中药出库报表";
                reportDocument = new ReportDocument();

                _Completed(5);

                reportDocument.Load(GetReportPath(paperSize) + "OutMdcChsStorageReport.rpt");
                _Completed(10);

                if (SysDispositionFCD.ReportPrinter != "默认打印机")
                {
                    reportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                    if (SysDispositionFCD.A4_RawKind > -1)
                        reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)SysDispositionFCD.A4_RawKind;
                }

                _Completed(20);

                CurReportViewer.ReportSource = reportDocument;
                CrystalDecisions.Shared.ParameterFields parameterFields = CurReportViewer.ParameterFieldInfo;
                _Completed(30);

                CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValue.Value = title;
                parameterValues.Add(parameterDiscreteValue);

                _Completed(40);

                CrystalDecisions.Shared.ParameterField parameterFieldTitle = parameterFields["ReportTitle"];
                parameterFieldTitle.CurrentValues = parameterValues;

                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueCompany = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValueCompany.Value = RegisterInfo.Drugstore;
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueId = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValueId.Value = id;
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueOutType = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValueOutType.Value = outType;
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueShop = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValueShop.Value = shop;

                parameterFields["Company"].CurrentValues.Add(parameterDiscreteValueCompany);
                parameterFields["ID"].CurrentValues.Add(parameterDiscreteValueId);
                parameterFields["OutType"].CurrentValues.Add(parameterDiscreteValueOutType);
                parameterFields["ConnectShop"].CurrentValues.Add(parameterDiscreteValueShop);

                _Completed(50);

                // Batch details come from the oldest batch of each ID, and the query reads every
                // row of OutMdcChsStorage.
                reportDocument.SetDataSource(SQLHelper.ExecuteDataTable(@"SELECT (SELECT Name
                                          FROM BaseInfo
                                          WHERE (MdsType = 'Z' AND NodeType = 'FL' AND 
                       Code = MdcChsRoom.TypeCode)) AS Type,
                                          (SELECT Name
                                          FROM BaseInfo
                                          WHERE (MdsType = 'Z' AND NodeType = 'DW' AND 
                       Code = MdcChsRoom.UnitCode)) AS Unit,
                                          (SELECT Name
                                          FROM BaseInfo
                                          WHERE (MdsType = 'Z' AND NodeType = 'CD' AND 
                       Code = MdcChsRoom.ProductionAreaCode)) AS ProductionArea,
                                          (SELECT TOP 1 InPrice
                                          FROM MdcChsBatch
                                          WHERE MdcChsBatch.ID = MdcChsRoom.ID
                                          ORDER BY InStorageDate) AS InPrice,
                                          (SELECT TOP 1  SupplyFactoryCode
                                          FROM MdcChsBatch
                                          WHERE MdcChsBatch.ID = MdcChsRoom.ID
                                          ORDER BY InStorageDate) AS SupplyFactoryCode,
                                          (SELECT TOP 1  InStorageDate
                                          FROM MdcChsBatch
                                          WHERE MdcChsBatch.ID = MdcChsRoom.ID
                                          ORDER BY InStorageDate) AS InStorageDate,
                                          (SELECT Name
                                          FROM BaseInfo
                                          WHERE (MdsType = 'Z' AND NodeType = 'GY' AND 
                       Code =
                      (SELECT TOP 1 SupplyFactoryCode
                                          FROM MdcChsBatch
                                          WHERE MdcChsBatch.ID = MdcChsRoom.ID
                                          ORDER BY InStorageDate))) AS SupplyFactory,
                                          (SELECT SUM(COUNT)
                                          FROM MdcChsBatch
                                          WHERE MdcChsBatch.ID = MdcChsRoom.ID) AS [COUNT], ID, Name, TypeCode, 
                                      ChsCode, UnitCode, Standards, ProductionAreaCode,
                                       OutMdcChsStorage.OutPrice, 
                                      OutMdcChsStorage.SellCount, 
                                       (OutPrice * SellCount) AS Pay
                                FROM MdcChsRoom INNER JOIN
                                   OutMdcChsStorage ON MdcChsRoom.ID = OutMdcChsStorage.ChsMdcID",null));
                // The inner join just run keeps only OutMdcChsStorage rows whose ChsMdcID matches
                // a MdcChsRoom ID. Pay is OutPrice*SellCount, so 12.00*2 = 24.00.
                _Completed(75);
                Show(title, false);
            }
            catch (Exception ex)
            {
                Dispose();
                _Completed(100);
                throw ex;
            }

        }

        /// <summary>
        ///  零售机构购销存登记卡
        /// </summary>
        public static void InOutStorageReport(GBMMS_PaperSize paperSize, string barCode)
        {
            // Builds a registration card for one barcode. Only ReportTitle is set, with no Company
            // parameter, and progress runs 0, 5, 10, 20, 30, 40, 50 and 75.
            try
            {
                _Completed(0);

                CurReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                string title = "零售经营企业购销存登记卡";
                reportDocument = new ReportDocument();

                _Completed(5);

                reportDocument.Load(GetReportPath(paperSize) + "InOutStorageReport.rpt");
                _Completed(10);                

                if (SysDispositionFCD.ReportPrinter != "默认打印机")
                {
                    reportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                    if (SysDispositionFCD.A4_RawKind > -1)
                        reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)SysDispositionFCD.A4_RawKind;
                }

                _Completed(20);

                CurReportViewer.ReportSource = reportDocument;
                CrystalDecisions.Shared.ParameterFields parameterFields = CurReportViewer.ParameterFieldInfo;
                _Completed(30);

                CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValue.Value = title;
                parameterValues.Add(parameterDiscreteValue);

                _Completed(40);

                CrystalDecisions.Shared.ParameterField parameterFieldTitle = parameterFields["ReportTitle"];
                parameterFieldTitle.CurrentValues = parameterValues;

                // The barcode is the only ? in the query below and is bound through
                // CreateParameters.
                _Completed(50);

                // This builds one row per incoming batch of the barcode. SellCount only counts
                // consumption IDs starting with CX or X. CurCount and CurOutPrice come from the
                // matching batch still in stock. YearStr is the year of the storage date.
                reportDocument.SetDataSource(SQLHelper.ExecuteDataTable(@"select  distinct 
                                          (SELECT Name  FROM BaseInfo  
                                          WHERE (MdsType = 'X' AND NodeType = 'DW' AND 
                                           Code = InStorageHistory.UnitCode)) AS Unit,
                                          (SELECT Name  FROM BaseInfo  
                                          WHERE (MdsType = 'X' AND NodeType = 'SC' AND 
                                          Code = InStorageHistory.ProductionFactoryCode)) AS ProductionFactory,
                                            (SELECT Name FROM BaseInfo
                                           WHERE (MdsType = 'X' AND NodeType = 'GY' AND 
                                            Code =SupplyFactoryCode )) AS SupplyFactory,
                                           iif( format(EffectiveDate,'YYYY-MM-DD')='1753-01-01'  or cstr(EffectiveDate)='1753-1-1','' ,cstr(EffectiveDate)) as EffectiveDate ,
                                            (select avg(OutPrice)  from Retail where Retail.BarCode=InStorageHistory.BarCode and Retail.InStorageDate=InStorageHistory.InStorageDate ) as OutPrice,
                                            (select sum(Count)  from Retail where (Retail.BarCode=InStorageHistory.BarCode and Retail.InStorageDate=InStorageHistory.InStorageDate) and (ConsumptionID  like 'CX%' or ConsumptionID  like 'X%')) as SellCount,
                                            (select Count from  MdcBatch where (MdcBatch.BarCode=InStorageHistory.BarCode and MdcBatch.InStorageDate=InStorageHistory.InStorageDate)) as CurCount ,
                                            (select OutPrice from  MdcBatch where (MdcBatch.BarCode=InStorageHistory.BarCode and MdcBatch.InStorageDate=InStorageHistory.InStorageDate)) as CurOutPrice,
                                            (select OutPrice*Count from  MdcBatch where (MdcBatch.BarCode=InStorageHistory.BarCode and MdcBatch.InStorageDate=InStorageHistory.InStorageDate)) as CurInSum,
                                            (select sum([Count]) from InStorageHistory tt where tt.BarCode=InStorageHistory.BarCode and tt.InStorageDate= InStorageHistory.InStorageDate  group by tt.InStorageDate) as InCount ,                                            
                                             InStorageDate,LicenseTitle, BatchNumber,Standards,Name,Price as InPrice,Cstr(Year(InStorageDate)) as YearStr
                                     from InStorageHistory where BarCode=?", CreateParameters(barCode)));

                // In the query just run, DISTINCT merges history rows that would give identical
                // card lines. InCount sums every history row with the same barcode and storage
                // date, so receipts of 10 and 5 give 15. CurCount, CurOutPrice and CurInSum come
                // back null once that batch is no longer in MdcBatch. SellCount is null when no
                // matching CX or X retail rows exist.
                _Completed(75);

                // The card opens without a group tree.
                Show(title, false);
            }
            catch (Exception ex)
            {
                Dispose();
                _Completed(100);
                throw ex;
            }
        }

        /// <summary>
        /// 交班记录表
        /// </summary>
        public static void WorkOverReport(GBMMS_PaperSize paperSize, DateTime workDate, string worker)
        {
            // Progress 0 comes before the try. The steps are 0, 5, 15, 20, 30, 40, 45, 50, 55, 60,
            // 70 and 75 before Show.
            _Completed(0);
            try
            {
                CurReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();

                string title = "交班销售明细报表";
                reportDocument = new ReportDocument();

                _Completed(5);
                reportDocument.Load(GetReportPath(paperSize) + "WorkOverReport.rpt");

                _Completed(15);

                if (SysDispositionFCD.ReportPrinter != "默认打印机")
                {
                    reportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                    if (SysDispositionFCD.A4_RawKind > -1)
                        reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)SysDispositionFCD.A4_RawKind;
                }

                _Completed(20);

                CurReportViewer.ReportSource = reportDocument;
                CrystalDecisions.Shared.ParameterFields parameterFields = CurReportViewer.ParameterFieldInfo;
                CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
                _Completed(30);
                parameterDiscreteValue.Value = title;
                parameterValues.Add(parameterDiscreteValue);

                _Completed(40);

                CrystalDecisions.Shared.ParameterField parameterFieldTitle = parameterFields["ReportTitle"];
                parameterFieldTitle.CurrentValues = parameterValues;

                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueWorkDate = new CrystalDecisions.Shared.ParameterDiscreteValue();
                // WorkDate is printed with DATE_FOMAT. That format has no time fields, so any time
                // part of workDate does not show.
                parameterDiscreteValueWorkDate.Value = workDate.ToString(DATE_FOMAT);
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueWork = new CrystalDecisions.Shared.ParameterDiscreteValue();
                // The worker string is printed and is also bound as the ? in both inserts.
                parameterDiscreteValueWork.Value = worker;

                parameterFields["Worker"].CurrentValues.Add(parameterDiscreteValueWork);
                parameterFields["WorkDate"].CurrentValues.Add(parameterDiscreteValueWorkDate);

                _Completed(45);

                // The WorkOverReport table is only a scratch area for this report. It is emptied
                // first so rows left over from an earlier run cannot mix into this one.
                SQLHelper.ExecuteNonQuery(CommandType.Text, @"delete from WorkOverReport",null);
                // The western insert that follows keeps consumptions whose ID starts with X and
                // whose PayDate is the chosen day. The retail rows inside it are limited to the
                // same RetailDate. DISTINCT merges identical joined Retail rows, and PayWayName is
                // the name found for the first payment row.
                _Completed(50);

                // This inserts the western-medicine sales for one day and one worker, and Amount
                // is fixed at 1 for these rows. The date goes into the text through cdate, and the
                // worker is the only positional parameter. Consumption rows with no matching
                // retail rows still give a row through the left join.
                SQLHelper.ExecuteNonQuery(CommandType.Text, string.Format(@"insert INTO WorkOverReport(MdcType,MdcID ,[Count],Discont,OutPrice,Name,Worker,Amount,
                                               PayWayName,Standards,Unit,ProductionFactory) 
                                               SELECT  '药品',  BarCode,TempRetail.[Count],TempRetail.Discount,TempRetail.OutPrice, TempRetail.Name ,Worker,  1,
                                               TempRetail.PayWayName ,
                                              TempRetail.Standards ,TempRetail.Unit ,TempRetail.ProductionFactory 
                                               from Consumption 
                                              left join 
                                              (select  distinct Retail.*,
                                              (select top 1 (select Name from BaseInfo Where (MdsType='C' and NodeType='JS'  and Code=PayWay)) 
                                               from ConsumptionPay where 
                                                       ConsumptionPay.ConsumptionID= Retail.ConsumptionID) as PayWayName ,
                                                      
                                                      InStorageHistory.Name,
                                                     ( SELECT TOP 1 Standards FROM InStorageHistory 
                                                     where InStorageHistory.BarCode=Retail.BarCode 
                                                     and InStorageHistory.InStorageDate=Retail.InStorageDate ) as Standards ,
                                                     (select Name from BaseInfo Where (MdsType='X' and NodeType='DW' and Code =  InStorageHistory.UnitCode )) as Unit,
                                                     (select Name from BaseInfo Where (MdsType='X' and NodeType='SC' and Code =ProductionFactoryCode )) as ProductionFactory 
                                                     from Retail,InStorageHistory 
                                                     where InStorageHistory.BarCode=Retail.BarCode 
                                                     and InStorageHistory.InStorageDate=Retail.InStorageDate and RetailDate=cdate('{0}')) as TempRetail
                                               on Consumption.ID= TempRetail.ConsumptionID where ID like 'X%' and PayDate=cdate('{0}') 
                                               and Worker=? order by TempRetail.ConsumptionID"
                                                                                          , workDate.Date.ToString()), CreateParameters(worker));

                // The Chinese insert that follows mirrors the western one. It takes IDs starting
                // with Z, joins RetailChs to InChsStorageHistory on ChsMdcID and storage date, and
                // has no DISTINCT.
                _Completed(55);
                // This inserts the Chinese-medicine sales for the same day and worker, and unlike
                // the western rows it carries the Amount column from the sale. The production area
                // name fills the ProductionFactory column.
                SQLHelper.ExecuteNonQuery(CommandType.Text, string.Format(
                                         @"insert INTO WorkOverReport(MdcType,MdcID ,[Count],Discont,OutPrice,Name,Worker,Amount, PayWayName,Standards,Unit,ProductionFactory ) 
                                                  SELECT  '中药',  ChsMdcID,TempRetail.[Count],TempRetail.Discount,TempRetail.OutPrice, TempRetail.Name ,Worker,  Amount, TempRetail.PayWayName ,
                                                  TempRetail.Standards ,TempRetail.Unit ,TempRetail.ProductionArea 
                                                  from Consumption 
                                                  left join 
                                                  (select  RetailChs.*, 
                                                  (select top 1 (select Name from BaseInfo Where (MdsType='C' and NodeType='JS'  and Code=PayWay)) 
                                                  from ConsumptionPay where 
                                                       ConsumptionPay.ConsumptionID=RetailChs.ConsumptionID) as PayWayName , 
                                                      InChsStorageHistory.Name,
                                                      InChsStorageHistory.Standards ,
                                                     (select Name from BaseInfo Where (MdsType='Z' and NodeType='DW' and Code =  InChsStorageHistory.UnitCode )) as Unit,
                                                     (select Name from BaseInfo Where (MdsType='Z' and NodeType='CD' and Code =ProductionAreaCode )) as ProductionArea 
                                                    from RetailChs,InChsStorageHistory 
                                                    where  InChsStorageHistory.ChsMdcID=RetailChs.ChsMdcID  and RetailChs.InStorageDate=InChsStorageHistory.InStorageDate
                                                     and RetailDate=cdate('{0}'))  as TempRetail 
                                             on Consumption.ID= TempRetail.ConsumptionID  where ID like 'Z%' and PayDate=cdate('{0}') and Worker=? 
                                             order by TempRetail.ConsumptionID", workDate.Date.ToString()), CreateParameters(worker));
                // Both inserts are done, so the table now holds this worker's rows of both kinds
                // for the day.
                _Completed(60);

                // RealPay treats Discont as a percentage. For example, Discont 95, Count 2 and
                // OutPrice 10.00 give 95*2*10.00/100 = 19.00.
                reportDocument.SetDataSource(SQLHelper.ExecuteDataTable(@"select  *, Discont*[Count]*OutPrice/100 as RealPay from WorkOverReport ",null));
                _Completed(70);
                // The scratch rows are deleted straight after the read. The report keeps using the
                // DataTable that ExecuteDataTable returned, so clearing the table here does not
                // empty what the viewer shows.
                SQLHelper.ExecuteNonQuery(CommandType.Text, @"delete from WorkOverReport",null);
                _Completed(75);
                // true shows the group tree for the handover list.
                Show(title, true);
            }
            catch (Exception ex)
            {
                Dispose();
                _Completed(100);
                throw ex;
            }
        }

        /// <summary>
        /// 处方药登记批号销售报表
        /// </summary>
        public static void RegisterMdcBatchPrescribe(GBMMS_PaperSize paperSize, string barCode, DateTime inDate)
        {
            // Progress 0 and 5 are sent before the try. Inside it the steps are 10, 20, 30, 40,
            // 50, 60 and 70.
            _Completed(0);

            // Progress jumps to 5 before anything has loaded, and this report ends its progress at
            // 70 before Show.
            _Completed(5);
            try
            {
                CurReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                string title = "处方药登记批次销售报表";
                reportDocument = new ReportDocument();

                _Completed(10);
                reportDocument.Load(GetReportPath(paperSize) + "RegisterMdcBatchPrescribeReport.rpt");

                _Completed(20);

                if (SysDispositionFCD.ReportPrinter != "默认打印机")
                {
                    reportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                    if (SysDispositionFCD.A4_RawKind > -1)
                        reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)SysDispositionFCD.A4_RawKind;
                }

                _Completed(30);

                CurReportViewer.ReportSource = reportDocument;
                CrystalDecisions.Shared.ParameterFields parameterFields = CurReportViewer.ParameterFieldInfo;
                CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();

                _Completed(40);
                parameterDiscreteValue.Value = title;
                parameterValues.Add(parameterDiscreteValue);

                _Completed(50);

                CrystalDecisions.Shared.ParameterField parameterFieldTitle = parameterFields["ReportTitle"];
                // Only ReportTitle is filled for this layout. The barcode and storage date appear
                // only through the query.
                parameterFieldTitle.CurrentValues = parameterValues;

                // The inner subquery pairs each Retail row with its RegisterPrescribe row by
                // consumption id and keeps the chosen barcode and storage date. The outer match on
                // InStorageHistory adds the medicine name, batch number, unit and factory. A sale
                // with no prescription registration does not appear.
                _Completed(60);

                // The barcode is the positional parameter, and the storage date goes into the
                // text. Sex true is shown as 女, false as 男.
                reportDocument.SetDataSource(SQLHelper.ExecuteDataTable(string.Format(@"select InStorageHistory.Name as MdcName,BatchNumber,iif( Sex ,'女' ,'男') as Sex ,                                        
                ( select Name from BaseInfo Where (MdsType='X' and NodeType='DW' and Code =UnitCode )) as Unit ,
                                          (select Name from BaseInfo Where (MdsType='X' and NodeType='SC' and Code =ProductionFactoryCode )) as ProductionFactory ,
                             TempRetail.* from InStorageHistory,
                             ( select BarCode,[Count],RetailDate,InStorageDate, RegisterPrescribe.* 
                               from   Retail,RegisterPrescribe where Retail.ConsumptionID=RegisterPrescribe.ConsumptionID
                                and BarCode=? and InStorageDate=cdate('{0}') ) as TempRetail
                                where InStorageHistory.BarCode=TempRetail.BarCode and  InStorageHistory.InStorageDate=TempRetail.InStorageDate ", inDate.Date.ToString())
                        , CreateParameters(barCode)));
                // This report stops at 70, and Show continues from 80.
                _Completed(70);
                // The report opens without a group tree.
                Show(title, false);
            }
            catch (Exception ex)
            {
                Dispose();
                _Completed(100);
                throw ex;
            }
        }

        /// <summary>
        /// 会员充值报表
        /// </summary>
        public static void MemberFillCashReport(GBMMS_PaperSize paperSize, DateTime date)
        {
            // Progress 0 and 5 are both sent before the try.
            _Completed(0);

            _Completed(5);

            try
            {
                CurReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                // This title reaches only the window caption through Show, because the layout's
                // parameter takes the user name instead.
                string title = "会员充值还款记录报表";
                reportDocument = new ReportDocument();

                _Completed(10);
                reportDocument.Load(GetReportPath(paperSize) + "MemberFillCashReport.rpt");

                _Completed(20);
                if (SysDispositionFCD.ReportPrinter != "默认打印机")
                {
                    reportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                    if (SysDispositionFCD.A4_RawKind > -1)
                        reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)SysDispositionFCD.A4_RawKind;
                }

                _Completed(30);

                CurReportViewer.ReportSource = reportDocument;
                CrystalDecisions.Shared.ParameterFields parameterFields = CurReportViewer.ParameterFieldInfo;
                CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
                _Completed(40);

                // The worker parameter carries the user name, not the title. This layout has no
                // ReportTitle field filled.
                parameterDiscreteValue.Value = UserLogin.UserName;

                parameterValues.Add(parameterDiscreteValue);

                _Completed(50);
                // The field is named worker in lower case. Its list is replaced by the one that
                // holds UserLogin.UserName.
                CrystalDecisions.Shared.ParameterField parameterFieldWorker = parameterFields["worker"];
                parameterFieldWorker.CurrentValues = parameterValues;

                _Completed(60);

                // A top-up row belongs to the current user when Worker is "C" or "H" followed by
                // the user ID. The day is matched by year, month and day separately. Sex 0 is
                // shown as 女 here.
                reportDocument.SetDataSource(
                    SQLHelper.ExecuteDataTable(string.Format(
                     @"SELECT  iif(format(Birthday,'YYYY-MM-DD')='1753-01-01','' ,cstr(Birthday)) as Birthday,                                                  
                                                      iif(Sex=0 ,'女','男')  as Sex,iif(Cstr(CardState)=1 ,'挂失', iif(Cstr(CardState)=2 ,'注销','正常')) as  Card_State,
                                                     MemberCard.ID,Name,MemberCard.IdentityCard,Telephone,Mobilephone,Address,IsEffective,MemberCard.Cash,Fraction,Discount,Remarks,
                                                     MemberFillCash.Cash AS FillCash,FillDate
                                            FROM MemberFillCash INNER JOIN
                                                 MemberCard ON MemberFillCash.IdentityCard = MemberCard.IdentityCard 
                                            WHERE (MemberFillCash.Worker = ? or MemberFillCash.Worker = ?)
                                             AND (YEAR(FillDate) ='{0}') 
                                             AND (MONTH(FillDate) = '{1}') 
                                             AND  (DAY(FillDate) = '{2}')"
                                                                                                   , date.Year, date.Month, date.Day),
                                                                                                   CreateParameters("C" + UserLogin.UserID, "H" + UserLogin.UserID)));

                // In the query just run, CardState 1 and 2 map to two fixed labels and every other
                // value to a third. The two ? marks take the C-prefixed and H-prefixed user IDs in
                // that order, so for user ID 7 they are C7 and H7. Year, month and day are written
                // in as numbers, so month 3 gives MONTH(FillDate) = '3'.
                _Completed(70);

                Show(title, false);
            }
            catch (Exception ex)
            {
                Dispose();
                _Completed(100);
                throw ex;
            }
        }

        /// <summary>
        ///  药品养护报表
        /// </summary>
        public static void MdcMaintenanceReport(GBMMS_PaperSize paperSize, DateTime start, DateTime end, DataTable tableNotMaintenance)
        {
            // Progress 0 comes before the try. The table argument decides between the record
            // layout, filled by a query, and the plan layout, filled by the caller.
            _Completed(0);
            try
            {
                CurReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                string title = "药品养护记录表";
                // A non-null tableNotMaintenance selects the display-plan layout and title instead
                // of the maintenance records.
                if (tableNotMaintenance != null)
                {
                    title = "药品陈列养护计划表";
                }
                reportDocument = new ReportDocument();

                _Completed(5);
                // The same null test chooses the layout, so the plan title always goes with
                // MdcMaintenancePlanReport.rpt.
                if (tableNotMaintenance != null)
                {
                    reportDocument.Load(GetReportPath(paperSize) + "MdcMaintenancePlanReport.rpt");

                }
                else
                {
                    reportDocument.Load(GetReportPath(paperSize) + "MdcMaintenanceReport.rpt");                 
                }

                // The printer override comes before progress 15 here, but it is the same rule as
                // in the other reports.
                if (SysDispositionFCD.ReportPrinter != "默认打印机")
                {
                    reportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                    if (SysDispositionFCD.A4_RawKind > -1)
                        reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)SysDispositionFCD.A4_RawKind;
                }
                // Progress goes straight from 15 to 20 with no work in between.
                _Completed(15);

                _Completed(20);

                CurReportViewer.ReportSource = reportDocument;
                CrystalDecisions.Shared.ParameterFields parameterFields = CurReportViewer.ParameterFieldInfo;

                CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
                _Completed(30);
                parameterDiscreteValue.Value = title;
                parameterValues.Add(parameterDiscreteValue);

                _Completed(40);

                CrystalDecisions.Shared.ParameterField parameterFieldTitle = parameterFields["ReportTitle"];
                parameterFieldTitle.CurrentValues = parameterValues;

                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueStartDate = new CrystalDecisions.Shared.ParameterDiscreteValue();
                // The printed range keeps only the day part of each date.
                parameterDiscreteValueStartDate.Value = start.Date.ToString(DATE_FOMAT);
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueEndDate = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValueEndDate.Value = end.Date.ToString(DATE_FOMAT);

                // Both date parameters are set for either layout, so both .rpt files must define
                // them.
                parameterFields["@StartDate"].CurrentValues.Add(parameterDiscreteValueStartDate);
                parameterFields["@EndDate"].CurrentValues.Add(parameterDiscreteValueEndDate);
                _Completed(50);

                // Only the record branch runs a query.
                if (tableNotMaintenance == null)
                {

                    // Records are kept when MaintenanceDate falls on or after start's day and
                    // before the day after end. Through the IsNull test, Count is 0 rather than
                    // null for an item with no batches. Maintenance rows whose barcode has no
                    // MdcRoom row fail IsUnSell=0 and are dropped, and barcodes ending in * are
                    // skipped.
                    reportDocument.SetDataSource(SQLHelper.ExecuteDataTable(string.Format(
                @"SELECT(select Name from BaseInfo Where (MdsType='X' and NodeType='FL' and Code=MdcRoom.TypeCode)) as Type,
                                       (select Name from BaseInfo Where (MdsType='X' and NodeType='DW' and Code=MdcRoom.UnitCode)) as Unit,
                                       (select Name from BaseInfo Where (MdsType='X' and NodeType='SC' and Code=MdcRoom.ProductionFactoryCode)) as ProductionFactory                                                    
                                      ,(select top 1 SupplyFactoryCode from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode order by InStorageDate desc)  as SupplyFactoryCode
                                        ,(select top 1 InStorageDate from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode order by InStorageDate desc)  as InStorageDate
                                       ,(select top 1 iif(format(EffectiveDate,'YYYY-MM-DD')='1753-01-01','' ,cstr(EffectiveDate)) as EffectiveDate   from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode order by InStorageDate desc)  as EffectiveDate
                                       ,(select Name from BaseInfo Where (MdsType='X' and NodeType='GY' and Code=(select top 1 SupplyFactoryCode from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode order by InStorageDate desc))) as SupplyFactory
                                      ,(select iif( IsNull(sum(Count)), 0, sum(Count) )  from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode)  as [Count] ,MdcRoom.BarCode,Name,TypeCode,ChsCode,MdcRoom.UnitCode,LicenseTitle,Standards,ProductionFactoryCode                                                  
                                        ,(SELECT Name  FROM BaseInfo  WHERE (MdsType = 'X' AND NodeType = 'JX' AND   Code = MdcRoom.DrugFormCode)) AS DrugForm                                                      
                                        ,(select top 1 BatchNumber from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode order by InStorageDate desc) as BatchNumber                                                       
                                        ,InStorageDate,MaintenancePerson,MaintenanceCount,MaintenanceDate,MaintenanceInfo,[Memo],BatchNumber
                                    FROM MdcMaintenance LEFT OUTER JOIN
                               MdcRoom ON  MdcMaintenance.BarCode =  MdcRoom.BarCode where IsUnSell=0 and MdcMaintenance.BarCode not like '%*'  and
                                      MaintenanceDate>=cdate('{0}') and MaintenanceDate<cdate('{1}')  order by TypeCode"
                              , start.Date.ToString(), end.Date.AddDays(1).ToString())));
                }
                else
                {
                    // The plan layout binds maintenance fields that the plan table lacks, so blank
                    // text columns are added. Only MaintenancePerson is checked, because all five
                    // are always added together.
                    if (!tableNotMaintenance.Columns.Contains("MaintenancePerson"))
                    {
                        // Columns added by name only are string columns, so the layout receives
                        // these fields empty. They are added to the caller's own table, so they
                        // remain after this call, and a second call on the same table skips the
                        // adds.
                        tableNotMaintenance.Columns.Add("MaintenancePerson");
                        tableNotMaintenance.Columns.Add("MaintenanceCount");
                        tableNotMaintenance.Columns.Add("MaintenanceDate");
                        tableNotMaintenance.Columns.Add("MaintenanceInfo");
                        tableNotMaintenance.Columns.Add("Memo");
                    }
                    reportDocument.SetDataSource(tableNotMaintenance);

                }

                _Completed(75);
                // false hides the group tree for both layouts.
                Show(title, false);
            }
            catch (Exception ex)
            {
                Dispose();
                _Completed(100);
                throw ex;
            }
        }

        /// <summary>
        ///  中药养护报表
        /// </summary>
        public static void MdcChsMaintenanceReport(GBMMS_PaperSize paperSize, DateTime start, DateTime end, DataTable tableNotMaintenance)
        {
            // This follows the same pattern as the western maintenance report, using the Chinese
            // layouts MdcChsMaintenanceReport.rpt and MdcChsMaintenancePlanReport.rpt.
            _Completed(0);
            try
            {
                CurReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                string title = "中药养护记录表";
                if (tableNotMaintenance != null)
                {
                    title = "中药养护计划表";
                }

                reportDocument = new ReportDocument();

                _Completed(5);
                if (tableNotMaintenance != null)
                {
                    reportDocument.Load(GetReportPath(paperSize) + "MdcChsMaintenancePlanReport.rpt");

                }
                else
                {
                    reportDocument.Load(GetReportPath(paperSize) + "MdcChsMaintenanceReport.rpt");                    

                }
                if (SysDispositionFCD.ReportPrinter != "默认打印机")
                {
                    reportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                    if (SysDispositionFCD.A4_RawKind > -1)
                        reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)SysDispositionFCD.A4_RawKind;
                }
                _Completed(15);

                _Completed(20);

                CurReportViewer.ReportSource = reportDocument;
                CrystalDecisions.Shared.ParameterFields parameterFields = CurReportViewer.ParameterFieldInfo;

                CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
                _Completed(30);
                parameterDiscreteValue.Value = title;
                parameterValues.Add(parameterDiscreteValue);

                _Completed(40);
                CrystalDecisions.Shared.ParameterField parameterFieldTitle = parameterFields["ReportTitle"];
                parameterFieldTitle.CurrentValues = parameterValues;

                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueStartDate = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValueStartDate.Value = start.Date.ToString(DATE_FOMAT);
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueEndDate = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValueEndDate.Value = end.Date.ToString(DATE_FOMAT);

                parameterFields["@StartDate"].CurrentValues.Add(parameterDiscreteValueStartDate);
                parameterFields["@EndDate"].CurrentValues.Add(parameterDiscreteValueEndDate);
                _Completed(50);

                // Only the record branch queries the database.
                if (tableNotMaintenance == null)
                {

                    // The record query joins MdcChsMaintenance to MdcChsRoom on ChsMdcID. It takes
                    // InPrice, OutPrice, SupplyFactoryCode and PriceCode from the newest batch of
                    // each item. Count falls back to 0 when there are no batches, and the date
                    // window ends before the day after end, as in the western report.
                    reportDocument.SetDataSource(SQLHelper.ExecuteDataTable(string.Format(
                        @"SELECT(select Name from BaseInfo Where (MdsType='Z' and NodeType='FL' and Code=MdcChsRoom.TypeCode)) as Type,
                                       (select Name from BaseInfo Where (MdsType='Z' and NodeType='DW' and Code=MdcChsRoom.UnitCode)) as Unit,
                                       (select Name from BaseInfo Where (MdsType='Z' and NodeType='CD' and Code=MdcChsRoom.ProductionAreaCode)) as ProductionArea
                                      ,(select top 1 InPrice from MdcChsBatch where MdcChsBatch.ID=MdcChsRoom.ID order by InStorageDate desc)  as InPrice
                                      ,(select top 1 OutPrice from MdcChsBatch where MdcChsBatch.ID=MdcChsRoom.ID order by InStorageDate desc)  as OutPrice
                                      ,(select top 1 SupplyFactoryCode from MdcChsBatch where MdcChsBatch.ID=MdcChsRoom.ID order by InStorageDate desc)  as SupplyFactoryCode        
                                      ,(select top 1 PriceCode from MdcChsBatch where MdcChsBatch.ID=MdcChsRoom.ID order by InStorageDate desc)  as PriceCode                                                                                                          
                                      ,(select Name from BaseInfo Where (MdsType='Z' and NodeType='GY' and Code=(select top 1 SupplyFactoryCode from MdcChsBatch where MdcChsBatch.ID=MdcChsRoom.ID order by InStorageDate desc))) as SupplyFactory
                                      ,(select iif( IsNull(sum(Count)), 0, sum(Count) )  from MdcChsBatch where MdcChsBatch.ID=MdcChsRoom.ID)  as [Count]
                                     ,MdcChsRoom.ID,Name,TypeCode,ChsCode,UnitCode,Standards,ProductionAreaCode,MinStorage,MaxStorage
                                      ,InStorageDate,MaintenancePerson,MaintenanceCount,MaintenanceDate,MaintenanceInfo,[Memo]
                                    FROM MdcChsMaintenance LEFT OUTER JOIN
                               MdcChsRoom ON  MdcChsMaintenance.ChsMdcID =  MdcChsRoom.ID where IsUnSell=0 and MdcChsMaintenance.ChsMdcID not like '%*'  and
                                      MaintenanceDate>=cdate('{0}') and MaintenanceDate<cdate('{1}')  order by TypeCode"
                              , start.Date.ToString(), end.Date.AddDays(1).ToString())));
                }
                else
                {
                    // Blank maintenance columns are added for the plan layout, and the presence of
                    // MaintenancePerson stands for all five.
                    if (!tableNotMaintenance.Columns.Contains("MaintenancePerson"))
                    {
                        tableNotMaintenance.Columns.Add("MaintenancePerson");
                        tableNotMaintenance.Columns.Add("MaintenanceCount");
                        tableNotMaintenance.Columns.Add("MaintenanceDate");
                        tableNotMaintenance.Columns.Add("MaintenanceInfo");
                        tableNotMaintenance.Columns.Add("Memo");
                    }
                    // The widened table is bound to the plan layout.
                    reportDocument.SetDataSource(tableNotMaintenance);

                }
                _Completed(75);
                Show(title, false);
            }
            catch (Exception ex)
            {
                Dispose();
                _Completed(100);
                throw ex;
            }
        }

        /// <summary>
        ///  会员消费明细表
        /// </summary>
        public static void MemberConsumptionReport(GBMMS_PaperSize paperSize, DateTime startDate, DateTime endDate, string name, string identfy, string id)
        {
            // Progress 0 comes before the try. The steps are 0, 5, 15, 20, 30, 40, 45, 50, 55, 60,
            // 70 and 75 before Show.
            _Completed(0);
            try
            {
                CurReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                string title = "会员消费明细报表";
                reportDocument = new ReportDocument();

                _Completed(5);

                reportDocument.Load(GetReportPath(paperSize) + "MemberConsumptionReport.rpt");

                if (SysDispositionFCD.ReportPrinter != "默认打印机")
                {
                    reportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                    if (SysDispositionFCD.A4_RawKind > -1)
                        reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)SysDispositionFCD.A4_RawKind;
                }
                _Completed(15);

                _Completed(20);

                CurReportViewer.ReportSource = reportDocument;
                CrystalDecisions.Shared.ParameterFields parameterFields = CurReportViewer.ParameterFieldInfo;

                CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
                _Completed(30);
                parameterDiscreteValue.Value = title;
                parameterValues.Add(parameterDiscreteValue);

                _Completed(40);
                // This layout names its title parameter "Title", unlike the other layouts, which
                // use "ReportTitle".
                CrystalDecisions.Shared.ParameterField parameterFieldTitle = parameterFields["Title"];
                parameterFieldTitle.CurrentValues = parameterValues;

                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueStart = new CrystalDecisions.Shared.ParameterDiscreteValue();
                // startDate and endDate are formatted as given. DATE_FOMAT has no time fields, so
                // only the day prints.
                parameterDiscreteValueStart.Value = startDate.ToString(DATE_FOMAT);
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueEnd = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValueEnd.Value = endDate.ToString(DATE_FOMAT);
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueId = new CrystalDecisions.Shared.ParameterDiscreteValue();
                // id fills the CardID parameter and is also the second query parameter. identfy is
                // used only in the queries and is never printed.
                parameterDiscreteValueId.Value = id;
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValueName = new CrystalDecisions.Shared.ParameterDiscreteValue();
                parameterDiscreteValueName.Value = name;

                parameterFields["start"].CurrentValues.Add(parameterDiscreteValueStart);
                parameterFields["end"].CurrentValues.Add(parameterDiscreteValueEnd);
                parameterFields["name"].CurrentValues.Add(parameterDiscreteValueName);
                // This layout's parameter names are start, end, name and CardID.
                parameterFields["CardID"].CurrentValues.Add(parameterDiscreteValueId);
                _Completed(45);
                // MemberConsumptionReport is emptied before both inserts so that only this query's
                // rows reach the report.
                SQLHelper.ExecuteNonQuery(CommandType.Text, @"delete from MemberConsumptionReport",null);

                // The dates in the western insert below are string.Format of startDate.Date and
                // endDate.Date.AddDays(1), which gives the same culture text as ToString. A start
                // on day 3 and an end on day 5 therefore keep RetailDate from day 3 up to before
                // day 6. Name and ProductionFactoryName are looked up per row in MdcRoom, so a
                // barcode no longer in MdcRoom gives null for both.
                _Completed(50);

                // This inserts the western-medicine part, limited to consumption IDs that contain
                // X. The dates are written into the SQL text, while IdentityCard and CardID stay
                // positional parameters in that order.
                SQLHelper.ExecuteNonQuery(CommandType.Text, string.Format(
                    @"insert into MemberConsumptionReport(MdcType,ConsumptionID , ID ,RetailDate ,Name  ,ProductionFactoryName ,Unit ,OutPrice ,Discount ,[Count])
                                            select '药品',MemberConsumption.ConsumptionID,BarCode as ID,RetailDate, 
                                            (select Name from MdcRoom where MdcRoom.BarCode= Retail.BarCode) as Name,
                                            (select Name from BaseInfo Where (MdsType='X' and NodeType='SC' and Code =(select ProductionFactoryCode from MdcRoom where MdcRoom.BarCode= Retail.BarCode) )) as ProductionFactoryName ,
                                            (select Name from BaseInfo Where (MdsType='X' and NodeType='DW' and Code =  UnitCode )) as Unit,
                                              OutPrice,Discount,Count
                                              from MemberConsumption ,Retail where MemberConsumption.ConsumptionID=Retail.ConsumptionID and MemberConsumption.ConsumptionID like '%X%'
                                             and RetailDate>=cdate('{0}') and RetailDate<cdate('{1}') and IdentityCard =? and CardID=?", startDate.Date,
                                                          endDate.Date.AddDays(1)), CreateParameters(identfy, id));

                // The Chinese insert that follows takes Name from MdcChsRoom and puts the
                // production-area name into ProductionFactoryName.
                _Completed(55);

                // This inserts the Chinese-medicine part, limited to consumption IDs that contain
                // Z. It uses the same date range and the same parameter order as the previous
                // insert.
                SQLHelper.ExecuteNonQuery(CommandType.Text, string.Format(
                                @"insert into MemberConsumptionReport(MdcType,ConsumptionID , ID ,RetailDate ,Name  ,ProductionFactoryName ,Unit ,OutPrice ,Discount ,[Count])
                                                select '中药',MemberConsumption.ConsumptionID,ChsMdcID as ID,RetailDate, 
                                                (select Name from MdcChsRoom where MdcChsRoom.ID= RetailChs.ChsMdcID) as Name,
                                                (select Name from BaseInfo Where (MdsType='Z' and NodeType='CD' and Code =(select ProductionAreaCode from MdcChsRoom where MdcChsRoom.ID= RetailChs.ChsMdcID) )) as ProductionFactoryName ,
                                                (select Name from BaseInfo Where (MdsType='Z' and NodeType='DW' and Code =  UnitCode )) as Unit,
                                                  OutPrice,Discount,Count                                                  
                                                  from MemberConsumption ,RetailChs where MemberConsumption.ConsumptionID=RetailChs.ConsumptionID and MemberConsumption.ConsumptionID like '%Z%'and RetailDate>=cdate('{0}') and RetailDate<cdate('{1}') and IdentityCard =? and CardID=?", startDate.Date,
                                                endDate.Date.AddDays(1)), CreateParameters(identfy, id));


                // The final read below matches BaseInfo by code and NodeType 'JS' only, with no
                // MdsType test, unlike the handover report.
                _Completed(60);

                // RealPay treats Discount as a percentage: 80*3*5.00/100 = 12.00. PayWayName takes
                // the first JS payment name found for the consumption, and is empty when there is
                // no payment row.
                reportDocument.SetDataSource(SQLHelper.ExecuteDataTable(@"select *, Discount*[Count]*OutPrice/100 as RealPay ,
                                   (select  top 1 Name from BaseInfo, ConsumptionPay  where
                                    BaseInfo.Code=ConsumptionPay.PayWay and  BaseInfo.NodeType  = 'JS' and ConsumptionPay.ConsumptionID=MemberConsumptionReport.ConsumptionID) as PayWayName
                                    from MemberConsumptionReport ",null));

                _Completed(70);
                // The scratch table is cleared again after the data has been read into the report.
                // The report keeps its own DataTable, so the delete does not affect what is shown.
                SQLHelper.ExecuteNonQuery(CommandType.Text, "delete from MemberConsumptionReport",null);
                _Completed(75);
                // true shows the group tree for the consumption list.
                Show(title, true);
            }
            catch (Exception ex)
            {
                Dispose();
                _Completed(100);
                throw ex;
            }
        }

        /// <summary>
        /// 药品标价签
        /// </summary>
        public static void MdcPriceTagReport(GBMMS_PaperSize paperSize, string title, string style, DataTable tbl)
        {
            // The style selection runs before the try and only picks a file name.
            string strStyle = @"MdcPriceTagReport.rpt";

            // An unknown style keeps the default file, which is the same as 样式一.
            switch (style)
            {
                case "样式一":
                    {
                        strStyle = @"MdcPriceTagReport.rpt";
                        break;
                    }
                case "样式二":
                    {
                        // The style's position minus one gives the file suffix, so the third style
                        // maps to MdcPriceTagReport_2.rpt.
                        strStyle = @"MdcPriceTagReport_1.rpt";
                        break;
                    }
                case "样式三":
                    {
                        strStyle = @"MdcPriceTagReport_2.rpt";
                        break;
                    }
                case "样式四":
                    {
                        strStyle = @"MdcPriceTagReport_3.rpt";
                        break;
                    }
            }

            try
            {
                _Completed(0);

                CurReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                // The caller's title is used both as the ReportTitle value and as the window
                // caption.
                string rTitle = title;
                reportDocument = new ReportDocument();

                _Completed(5);

                // Price tag layouts sit in a PriceTag subfolder of the paper-size folder.
                reportDocument.Load(GetReportPath(paperSize) + "PriceTag\\" + strStyle);


                // The layout was loaded from Report\P_A4\PriceTag under the startup folder.
                // Progress skips 10 and goes from 5 to 15 after the printer step.
                if (SysDispositionFCD.ReportPrinter != "默认打印机")
                {
                    reportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                    if (SysDispositionFCD.A4_RawKind > -1)
                        reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)SysDispositionFCD.A4_RawKind;
                }
                _Completed(15);

                _Completed(20);

                CurReportViewer.ReportSource = reportDocument;
                CrystalDecisions.Shared.ParameterFields parameterFields = CurReportViewer.ParameterFieldInfo;

                CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();

                _Completed(30);
                parameterDiscreteValue.Value = rTitle;
                parameterValues.Add(parameterDiscreteValue);

                _Completed(40);
                CrystalDecisions.Shared.ParameterField parameterFieldTitle = parameterFields["ReportTitle"];
                parameterFieldTitle.CurrentValues = parameterValues;

                _Completed(50);

                // The caller's table is bound as given, and it must carry the fields of the
                // selected style.
                reportDocument.SetDataSource(tbl);
                _Completed(75);

                // false opens the tags without a group tree.
                Show(rTitle, false);
            }
            catch (Exception ex)
            {
                Dispose();
                _Completed(100);
                throw ex;
            }
        }

        /// <summary>
        /// 中药标价签
        /// </summary>
        public static void MdcChsPriceTagReport(GBMMS_PaperSize paperSize, string title, string style, DataTable tbl)
        {

            try
            {
                // Here the style switch sits inside the try. It only assigns strings, so it adds
                // no failure path.
                string strStyle = @"MdcChsPriceTagReport.rpt";

                // An unknown style falls back to MdcChsPriceTagReport.rpt.
                switch (style)
                {
                    case "样式一":
                        {
                            strStyle = @"MdcChsPriceTagReport.rpt";
                            break;
                        }
                    case "样式二":
                        {
                            strStyle = @"MdcChsPriceTagReport_1.rpt";
                            break;
                        }
                    case "样式三":
                        {
                            strStyle = @"MdcChsPriceTagReport_2.rpt";
                            break;
                        }
                    case "样式四":
                        {
                            strStyle = @"MdcChsPriceTagReport_3.rpt";
                            break;
                        }
                }

                // Progress 0 is sent after the file name is chosen.
                _Completed(0);

                CurReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                string rTitle = title;
                reportDocument = new ReportDocument();

                _Completed(5);

                // The Chinese tag files live in the same PriceTag folder as the western ones, for
                // example PriceTag\MdcChsPriceTagReport_3.rpt for the fourth style.
                reportDocument.Load(GetReportPath(paperSize) + "PriceTag\\" + strStyle);
                if (SysDispositionFCD.ReportPrinter != "默认打印机")
                {
                    reportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                    if (SysDispositionFCD.A4_RawKind > -1)
                        reportDocument.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)SysDispositionFCD.A4_RawKind;
                }

                _Completed(15);

                _Completed(20);

                CurReportViewer.ReportSource = reportDocument;
                CrystalDecisions.Shared.ParameterFields parameterFields = CurReportViewer.ParameterFieldInfo;
                CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
                CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();

                _Completed(30);
                parameterDiscreteValue.Value = rTitle;
                parameterValues.Add(parameterDiscreteValue);

                _Completed(40);

                CrystalDecisions.Shared.ParameterField parameterFieldTitle = parameterFields["ReportTitle"];
                parameterFieldTitle.CurrentValues = parameterValues;

                _Completed(50);

                // The caller's table is bound unchanged, and its columns must match the chosen
                // Chinese tag style.
                reportDocument.SetDataSource(tbl);
                _Completed(75);

                Show(rTitle, false);
            }
            catch (Exception ex)
            {
                Dispose();
                _Completed(100);
                throw ex;
            }
        }

        /// <summary>
        /// 报表路径
        /// </summary>
        private static string GetReportPath(GBMMS_PaperSize paerSize)
        {
            // Every paper size currently resolves to the P_A4 folder under Report beside the
            // executable. A new size needs its own case here and its own folder of .rpt files.
            string result = Application.StartupPath + "\\" + REPORT_FILE_PATH;

            switch (paerSize)
            {
                case GBMMS_PaperSize.A4:
                    result += "P_A4\\";
                    break;
                default:
                    result += "P_A4\\";
                    break;
            }
            // The result ends in a backslash, so callers append a file name directly, giving for
            // example StartupPath\Report\P_A4\WorkOverReport.rpt.
            return result;
        }

        /// <summary>
        /// 查询参数
        /// </summary>
        private static OleDbParameter[] CreateParameters(params string[] values)
        {
            // When no values are given the result is an empty array, so the query runs with no
            // parameters.
            OleDbParameter[] parameters = new OleDbParameter[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // OleDb binds parameters by position, not by name. The values must therefore be
                // passed in the order of the '?' marks, and the @p names are only labels. A null
                // value is sent as an empty string.
                parameters[i] = new OleDbParameter("@p" + i, values[i] ?? string.Empty);
            }
            // For example, CreateParameters("C7", "H7") gives @p0 = C7 and @p1 = H7, which bind to
            // the first and second ? marks.
            return parameters;
        }

        /// <summary>
        /// 报表对象释放
        /// </summary>
        public static void Dispose()
        {
            // Dispose closes whichever document was loaded most recently, because the field is
            // shared by every report. After this call the field is always null.
            if (reportDocument != null)
            {
                // Close releases the report held by this document. Every catch block in this class
                // calls Dispose before reporting 100.
                reportDocument.Close();
            }
            // The field is cleared even when it was already null, so calling this twice is
            // harmless.
            reportDocument = null;
            
        }

        /// <summary>
        /// 报表关闭事件
        /// </summary>
        private static void FormClosed(object sender, FormClosedEventArgs e)
        {
            // The closed window's own document is released. Dispose runs only when the shared
            // field holds that document, so a newer report's document stays loaded.
            ReportDocument closed = ((CrystalDecisions.Windows.Forms.CrystalReportViewer)((Form)sender).Controls[0]).ReportSource as ReportDocument;
            // The viewer is the form's first control, because Show adds only that one control.
            // When the closing window owns the latest document, Dispose also clears the shared
            // field. An older document is only closed, and the field keeps pointing at the newer
            // one.
            if (closed == reportDocument)
                Dispose();
            else
                closed.Close();
        }

        /// <summary>
        /// 显示报表
        /// </summary>
        /// <param name="title">报表标题</param>
        /// <param name="isGroup">显示分组按钮</param>
        private static void Show(string title, bool isGroup)
        {
            // Progress reaches 80 when the window is built and 100 once it is shown. Callers
            // therefore see 100 on success as well as on error.
            _Completed(80);

            // The window is not modal. Show returns at once, and the document stays loaded until
            // the window closes or Dispose runs.
            Form reportFrom = new Form();
            // The close handler is attached before the window opens, so every report window
            // releases its document when it closes.
            reportFrom.FormClosed += new FormClosedEventHandler(FormClosed);
            // The window opens maximized with a fixed dialog border.
            reportFrom.WindowState = FormWindowState.Maximized;
            reportFrom.FormBorderStyle = FormBorderStyle.FixedDialog;
            reportFrom.Text = title;
            // The window icon comes from the project's resources.
            reportFrom.Icon = Properties.Resources.Report_Bound;

            _Completed(90);

            // The viewer fills the whole window as its only control, and FormClosed relies on it
            // being Controls[0].
            CurReportViewer.Dock = DockStyle.Fill;
            // The refresh button is hidden. This is because the data was supplied through
            // SetDataSource rather than by the report querying the database itself.
            CurReportViewer.ShowRefreshButton = false;
            // isGroup shows or hides both the group tree and its button. The list reports pass
            // true, and the slips and cards pass false.
            CurReportViewer.ShowGroupTreeButton = isGroup;
            CurReportViewer.DisplayGroupTree = isGroup;

            // The form now owns this viewer. The shared field is replaced on the next report call,
            // but this form keeps the viewer it was given.
            reportFrom.Controls.Add(CurReportViewer);

            _Completed(95);
            reportFrom.Show();
            _Completed(100);
        }

        /// <summary>
        /// 将报表指向数据库
        /// </summary>
        public static void ConnectReports(ReportDocument reportDocument)
        {
            // This is not called by the report methods here, which bind DataTables. It points
            // every table of a given document at the configured database.
            CrystalDecisions.Shared.ConnectionInfo myConnectionInfo = new CrystalDecisions.Shared.ConnectionInfo();
            // The database name, user, password and server are read from DataBaseInfo at the time
            // of the call, so a later change to those settings takes another call to apply.
            myConnectionInfo.DatabaseName = DataBaseInfo.Database;
            myConnectionInfo.UserID = DataBaseInfo.User;
            myConnectionInfo.Password = DataBaseInfo.Password;
            myConnectionInfo.ServerName = DataBaseInfo.Server;
            // The document passed in is changed in place, and nothing is returned.
            SetDBLogonForReport(myConnectionInfo, reportDocument);
        }

        /// <summary>
        /// 设置报表登录信息
        /// </summary>
        private static void SetDBLogonForReport(CrystalDecisions.Shared.ConnectionInfo connectionInfo, CrystalDecisions.CrystalReports.Engine.ReportDocument reportDocument)
        {
            CrystalDecisions.CrystalReports.Engine.Tables tables = reportDocument.Database.Tables;
            // The logon has to be applied table by table. A table left out would keep the
            // connection stored in the .rpt.
            foreach (CrystalDecisions.CrystalReports.Engine.Table table in tables)
            {
                // Each table's current logon is copied out and given the new connection, and
                // ApplyLogOnInfo then writes the changed logon back to that table.
                CrystalDecisions.Shared.TableLogOnInfo tableLogonInfo = table.LogOnInfo;
                tableLogonInfo.ConnectionInfo = connectionInfo;
                table.ApplyLogOnInfo(tableLogonInfo);
            }
        }
    }
}
