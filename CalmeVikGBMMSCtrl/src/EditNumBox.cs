using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CalmeVik.GBMMS.Ctrl
{
    /// <summary>
    /// 小数输入框,方向键和回车键把焦点移到指定的控件
    /// </summary>
    public class EditNumBox : TextBox
    {
        /// <summary>
        /// 小数位数
        /// </summary>
        public int DecimalLength { get; set; }
        /// <summary>
        /// 按上键时得到焦点的控件
        /// </summary>
        public Control FoucUpContrl { get; set; }
        /// <summary>
        /// 按下键时得到焦点的控件
        /// </summary>
        public Control FoucDownContrl { get; set; }
        /// <summary>
        /// 光标在最左边按左键时得到焦点的控件
        /// </summary>
        public Control FoucLeftContrl { get; set; }
        /// <summary>
        /// 光标在最右边按右键时得到焦点的控件
        /// </summary>
        public Control FoucRightContrl { get; set; }
        /// <summary>
        /// 按回车键时得到焦点的控件
        /// </summary>
        public Control FoucEnterContrl { get; set; }

        /// <summary>
        /// 只接受不超过小数位数的数字
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar))
            {
                string text = Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, e.KeyChar.ToString());
                string pattern = DecimalLength > 0 ? @"^\d*(\.\d{0," + DecimalLength + "})?$" : @"^\d*$";
                if (!Regex.IsMatch(text, pattern))
                    e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// 方向键和回车键移动焦点
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            Control target = null;
            switch (e.KeyCode)
            {
                case Keys.Up: target = FoucUpContrl; break;
                case Keys.Down: target = FoucDownContrl; break;
                case Keys.Enter: target = FoucEnterContrl; break;
                case Keys.Left: if (SelectionStart == 0) target = FoucLeftContrl; break;
                case Keys.Right: if (SelectionStart == TextLength) target = FoucRightContrl; break;
            }
            if (target != null)
            {
                target.Focus();
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }
    }
}
