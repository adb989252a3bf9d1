/*
 * Serves maintenance records of two kinds through one class. Each call goes to one of two
 * business-layer objects, and their DataTable, int or string results come back unchanged. Calls
 * for the first kind go to the MdcMaintenanceBLL field and calls for the second kind go to the
 * MdcChsMaintenanceBLL field. The only work done here, besides picking the target, is in the
 * lookups by code: these may put a percent sign in front of the code when the
 * SysDispositionFCD.ChsCodeLike setting is on. Nothing is caught, so exceptions from the lower
 * layer reach the caller as thrown.
 */
using System;
using System.Data;
using CalmeVik.GBMMS.Model;
using CalmeVik.GBMMS.BLL;
namespace CalmeVik.GBMMS.Facade
{
    /// <summary>
    /// Each instance builds its own pair of business-layer objects when it is constructed, so two
    /// instances of this class share no state through these fields.
    /// </summary>
    public class MaintenanceFCD
    {

        /// <summary>
        /// Handles the Mdc region's methods, except the single-id GetMdcChsMaintenance lookup just
        /// below; it is never reassigned after construction.
        /// </summary>
        private MdcMaintenanceBLL mdcMaintenanceBLL = new MdcMaintenanceBLL();
        /// <summary>
        /// Handles every method in the MdcChs region and also the single-id GetMdcChsMaintenance
        /// lookup that sits in the Mdc region.
        /// </summary>
        private MdcChsMaintenanceBLL mdcChsMaintenanceBLL = new MdcChsMaintenanceBLL();
        #region Mdc
        /// <summary>
        /// Though it sits in the Mdc region, this lookup goes to the MdcChs business object. Its
        /// single string parameter sets it apart from the date-range overloads of
        /// GetMdcChsMaintenance further down.
        /// </summary>
        public DataTable GetMdcChsMaintenance(string id)
        {
            return mdcChsMaintenanceBLL.GetMdcChsMaintenance(id);
        }
        /// <summary>
        /// The id is forwarded as given, with no wildcard, unlike the lookups by code.
        /// </summary>
        public DataTable GetMdcMaintenance(string id)
        {
            return mdcMaintenanceBLL.GetMdcMaintenance(id);
        }

        /// <summary>
        /// 通过条码得到待维修的设备维修信息
        /// </summary>
        /// <param name="barCode">条码</param>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>DataTable</returns>
        public DataTable GetUnMdcMaintenanceByBarCode(string barCode, DateTime startDate, DateTime endDate)
        {
            return mdcMaintenanceBLL.GetUnMdcMaintenanceByBarCode(barCode, startDate, endDate);
        }
        /// <summary>
        /// 通过代码得到待维修的设备维修信息
        /// </summary>
        /// <param name="chsCode">代码</param>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>DataTable</returns>
        public DataTable GetUnMdcMaintenanceByChsCode(string chsCode, DateTime startDate, DateTime endDate)
        {
            // When ChsCodeLike is true, the code gets a leading percent sign and nothing at the
            // end, so "A01" is sent as "%A01"; when it is false, the code goes down unchanged.
            // With the setting on, a null code becomes "%", because C# string concatenation treats
            // null as empty. The setting is read on every call, so a change takes effect on the
            // next query.
            if (SysDispositionFCD.ChsCodeLike) chsCode = "%" + chsCode;
            return mdcMaintenanceBLL.GetUnMdcMaintenanceByChsCode(chsCode, startDate, endDate);
        }

        /// <summary>
        /// 通过条码得到已经维修的设备维修信息
        /// </summary>
        /// <param name="barCode">条码</param>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>DataTable</returns>
        public DataTable GetMdcMaintenanceByBarCode(string barCode, DateTime startDate, DateTime endDate)
        {
            return mdcMaintenanceBLL.GetMdcMaintenanceByBarCode(barCode, startDate, endDate);
        }
        /// <summary>
        /// 通过代码得到已经维修的设备维修信息
        /// </summary>
        /// <param name="chsCode">代码</param>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>DataTable</returns>
        public DataTable GetMdcMaintenanceByChsCode(string chsCode, DateTime startDate, DateTime endDate)
        {
            // Same percent-sign rule as the pending lookup by code. If one is changed without the
            // other, the pending and repaired lists would treat the same code text differently.
            if (SysDispositionFCD.ChsCodeLike) chsCode = "%" + chsCode;
            return mdcMaintenanceBLL.GetMdcMaintenanceByChsCode(chsCode, startDate, endDate);
        }
        /// <summary>
        /// 通过条码得到待维修的维修信息
        /// </summary>
        /// <param name="barCode">条码</param>
        /// <returns>DataTable</returns>
        public DataTable GetUnMdcMaintenanceByBarCode(string barCode)
        {
            // Barcode-only overload with no date range; the barcode is forwarded as given, with no
            // wildcard.
            return mdcMaintenanceBLL.GetUnMdcMaintenanceByBarCode(barCode);
        }
        /// <summary>
        /// 通过日期得到待维修的维修信息
        /// </summary>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>DataTable</returns>
        public DataTable GetUnMdcMaintenance(DateTime startDate, DateTime endDate)
        {
            // Date-only query; both dates go to the business layer unchanged, and no checks are
            // made here on their order.
            return mdcMaintenanceBLL.GetUnMdcMaintenance(startDate, endDate);
        }
        /// <summary>
        /// 通过日期得到待维修的维修信息
        /// </summary>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>DataTable</returns>
        public DataTable GetUnMdcMaintenance(string typeCode,DateTime startDate, DateTime endDate)
        {
            // Adds a typeCode argument to the date range; it is forwarded unchanged, with no
            // wildcard.
            return mdcMaintenanceBLL.GetUnMdcMaintenance(typeCode, startDate, endDate);
        }
        /// <summary>
        /// 通过日期得到已经维修的维修信息
        /// </summary>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>DataTable</returns>
        public DataTable GetMdcMaintenance(DateTime startDate, DateTime endDate)
        {
            return mdcMaintenanceBLL.GetMdcMaintenance(startDate, endDate);
        }
        /// <summary>
        /// 通过日期得到已经维修的维修信息
        /// </summary>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>DataTable</returns>
        public DataTable GetMdcMaintenance(string typeCode, DateTime startDate, DateTime endDate)
        {
            // Repaired-records counterpart of the typeCode query above, taking the same three
            // arguments in the same order.
            return mdcMaintenanceBLL.GetMdcMaintenance(typeCode, startDate, endDate);
        }
        /// <summary>
        /// 添加一行维修信息
        /// </summary>
        /// <param name="mdcMaintenance">MdcMaintenance</param>
        /// <returns>0/1</returns>
        public int Insert(MdcMaintenance mdcMaintenance)
        {
            // Which Insert runs is fixed at compile time by the argument's declared type, so a
            // record declared as MdcMaintenance reaches the Mdc business object. The count it
            // reports is returned unchanged.
            return mdcMaintenanceBLL.Insert(mdcMaintenance);
        }
        /// <summary>
        /// 修改维修信息
        /// </summary>
        /// <param name="mdcMaintenance">MdcMaintenance</param>
        /// <returns>0/1</returns>
        public int Update(MdcMaintenance mdcMaintenance)
        {
            // Forwards to the Mdc business object and returns its count as is; no checks are made
            // on the record here.
            return mdcMaintenanceBLL.Update(mdcMaintenance);
        }              
        /// <summary>
        /// 得到新的维修ID
        /// </summary>
        /// <returns>string</returns>
        public string GetNewMaintenanceID()
        {
            // The new ID comes from the Mdc business object. The MdcChs ID comes from
            // GetNewChsMaintenanceID instead, because two parameterless methods with one name
            // could not coexist in this class.
            return mdcMaintenanceBLL.GetNewMaintenanceID();
        }
        #endregion
        #region MdcChs
        /// <summary>
        /// 通过条码得到待维修的设备维修信息
        /// </summary>
        /// <param name="barCode">条码</param>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>DataTable</returns>
        public DataTable GetUnMdcChsMaintenanceByBarCode(string barCode, DateTime startDate, DateTime endDate)
        {
            // The barcode is passed to the business layer's ByChsMdcID lookup rather than a
            // by-barcode method, unchanged and with no wildcard.
            return mdcChsMaintenanceBLL.GetUnMdcChsMaintenanceByChsMdcID(barCode, startDate, endDate);
        }
        /// <summary>
        /// 通过代码得到待维修的设备维修信息
        /// </summary>
        /// <param name="chsCode">代码</param>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>DataTable</returns>
        public DataTable GetUnMdcChsMaintenanceByChsCode(string chsCode, DateTime startDate, DateTime endDate)
        {
            // Same leading-percent rule as the Mdc lookups by code: with ChsCodeLike on, "B7" is
            // sent as "%B7".
            if (SysDispositionFCD.ChsCodeLike) chsCode = "%" + chsCode;
            return mdcChsMaintenanceBLL.GetUnMdcChsMaintenanceByChsCode(chsCode, startDate, endDate);
        }

        /// <summary>
        /// 通过条码得到已经维修的设备维修信息
        /// </summary>
        /// <param name="barCode">条码</param>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>DataTable</returns>
        public DataTable GetMdcChsMaintenanceByBarCode(string barCode, DateTime startDate, DateTime endDate)
        {
            // Repaired-records counterpart of the pending barcode lookup; it also routes the
            // barcode to the ByChsMdcID method.
            return mdcChsMaintenanceBLL.GetMdcChsMaintenanceByChsMdcID(barCode, startDate, endDate);
        }
        /// <summary>
        /// 通过代码得到已经维修的设备维修信息
        /// </summary>
        /// <param name="chsCode">代码</param>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>DataTable</returns>
        public DataTable GetMdcChsMaintenanceByChsCode(string chsCode, DateTime startDate, DateTime endDate)
        {
            // Keeps the same percent-sign rule as the pending MdcChs lookup by code, so both lists
            // match a code alike.
            if (SysDispositionFCD.ChsCodeLike) chsCode = "%" + chsCode;
            return mdcChsMaintenanceBLL.GetMdcChsMaintenanceByChsCode(chsCode, startDate, endDate);
        }
        /// <summary>
        /// 通过条码得到待维修的验证维修信息
        /// </summary>
        /// <param name="barCode">条码</param>
        /// <returns>DataTable</returns>
        public DataTable GetUnMdcChsMaintenanceByBarCode(string barCode)
        {
            // Barcode-only pending lookup with no dates; it again goes to the ByChsMdcID method,
            // with the value unchanged.
            return mdcChsMaintenanceBLL.GetUnMdcChsMaintenanceByChsMdcID(barCode);
        }
        /// <summary>
        /// 通过日期得到待维修的验证维修信息
        /// </summary>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>DataTable</returns>
        public DataTable GetUnMdcChsMaintenance(DateTime startDate, DateTime endDate)
        {
            return mdcChsMaintenanceBLL.GetUnMdcChsMaintenance(startDate, endDate);
        }
        /// <summary>
        /// 通过日期得到待维修的验证维修信息
        /// </summary>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>DataTable</returns>
        public DataTable GetUnMdcChsMaintenance(string typeCode, DateTime startDate, DateTime endDate)
        {
            // The typeCode is forwarded unchanged together with the two dates.
            return mdcChsMaintenanceBLL.GetUnMdcChsMaintenance(typeCode, startDate, endDate);
        }
        /// <summary>
        /// 通过日期得到已经维修的验证维修信息
        /// </summary>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>DataTable</returns>
        public DataTable GetMdcChsMaintenance(DateTime startDate, DateTime endDate)
        {
            return mdcChsMaintenanceBLL.GetMdcChsMaintenance(startDate, endDate);
        }
        /// <summary>
        /// 通过日期得到已经维修的验证维修信息
        /// </summary>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>DataTable</returns>
        public DataTable GetMdcChsMaintenance(string typeCode, DateTime startDate, DateTime endDate)
        {
            return mdcChsMaintenanceBLL.GetMdcChsMaintenance(typeCode, startDate, endDate);
        }
        /// <summary>
        /// 添加一行维修信息
        /// </summary>
        /// <param name="mdcMaintenance">MdcChsMaintenance</param>
        /// <returns>0/1</returns>
        public int Insert(MdcChsMaintenance mdcMaintenance)
        {
            // Chosen over the Mdc Insert when the argument's declared type is MdcChsMaintenance.
            // The count it reports is returned unchanged.
            return mdcChsMaintenanceBLL.Insert(mdcMaintenance);
        }
        /// <summary>
        /// 修改验证维修信息
        /// </summary>
        /// <param name="mdcMaintenance">MdcChsMaintenance</param>
        /// <returns>0/1</returns>
        public int Update(MdcChsMaintenance mdcMaintenance)
        {
            // Chosen by the declared type MdcChsMaintenance, just as Insert is; it goes to the
            // MdcChs business object.
            return mdcChsMaintenanceBLL.Update(mdcMaintenance);
        }
        /// <summary>
        /// 得到新的验证维修ID
        /// </summary>
        /// <returns>string</returns>
        public string GetNewChsMaintenanceID()
        {
            // Calls the business object's GetNewMaintenanceID under a different name here, since
            // this class already has a parameterless GetNewMaintenanceID for the Mdc records.
            return mdcChsMaintenanceBLL.GetNewMaintenanceID();
        }
        #endregion
    }
}
