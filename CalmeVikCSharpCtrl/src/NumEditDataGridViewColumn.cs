using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CalmeVik.CSharp.Ctrl
{
    /// <summary>
    /// 数字列,按小数位数显示单元格的数值
    /// </summary>
    public class NumEditDataGridViewColumn : DataGridViewColumn
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public NumEditDataGridViewColumn()
            : base(new NumEditDataGridViewCell())
        {
        }
        /// <summary>
        /// 小数位数
        /// </summary>
        public int DecimalLength { get; set; }
    }
    /// <summary>
    /// 数字单元格
    /// </summary>
    public class NumEditDataGridViewCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// 数值(整数、小数或数字文本)按所在列的小数位数显示,其余照常显示
        /// </summary>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            NumEditDataGridViewColumn column = OwningColumn as NumEditDataGridViewColumn;
            decimal number;
            if (column != null && value != null && decimal.TryParse(value.ToString(), out number))
            {
                return number.ToString("F" + column.DecimalLength);
            }
            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }
    }
}
