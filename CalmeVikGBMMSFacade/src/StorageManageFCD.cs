/*
 * Reports slow-moving Western medicine: drugs whose batch counts sum above zero and that have no
 * Retail line dated on or after a given day. Category, unit and maker names are looked up from
 * BaseInfo, and rows are ordered by category code and bar code.
 */
using System;
using System.Data;
using System.Data.OleDb;
using CalmeVik.GBMMS.DBUtility;

namespace CalmeVik.GBMMS.Facade
{
    /// <summary>
    /// 库存管理外观类
    /// </summary>
    public class StorageManageFCD
    {
        /// <summary>
        /// 得到滞销西药:有库存而自某日起没有销售的药品
        /// </summary>
        /// <param name="day">日期(yyyy-MM-dd)</param>
        /// <returns>Type, Unit, ProductionFactory, BarCode, Name, LicenseTitle, Standards, Count(库存)</returns>
        public DataTable GetXUnSelledDetail(string day)
        {
            // cdate converts the day string inside Jet, so parsing follows Jet's date rules. Drugs
            // never sold at all also qualify. Unlike the maintenance plan query, no IsUnSell or
            // bar code suffix filter is applied here.
            return SQLHelper.ExecuteDataTable(@"select (select Name from BaseInfo Where (MdsType='X' and NodeType='FL' and Code=MdcRoom.TypeCode)) as Type,
                                    (select Name from BaseInfo Where (MdsType='X' and NodeType='DW' and Code=MdcRoom.UnitCode)) as Unit,
                                    (select Name from BaseInfo Where (MdsType='X' and NodeType='SC' and Code=MdcRoom.ProductionFactoryCode)) as ProductionFactory,
                                    BarCode, Name, LicenseTitle, Standards,
                                    (select sum([Count]) from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode) as [Count]
                                from MdcRoom
                                where (select sum([Count]) from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode)>0
                                    and not exists (select * from Retail where Retail.BarCode=MdcRoom.BarCode and RetailDate>=cdate(?))
                                order by TypeCode, BarCode", new OleDbParameter("?", day));
        }
    }
}
