using System.Collections.Generic;
using System.Drawing.Printing;

namespace CalmeVik.GBMMS.Common
{
    /// <summary>
    /// 打印机与纸张
    /// </summary>
    public static class CustomPrintPaperSize
    {
        /// <summary>
        /// 得到已安装的打印机列表
        /// </summary>
        /// <returns>打印机名称</returns>
        public static List<string> GetPrinterList()
        {
            List<string> printers = new List<string>();
            foreach (string printer in PrinterSettings.InstalledPrinters)
                printers.Add(printer);
            return printers;
        }

        /// <summary>
        /// 得到打印机某纸张的类型(RawKind)
        /// </summary>
        /// <param name="printerName">打印机名称</param>
        /// <param name="paperName">纸张名称,如 "A4"</param>
        /// <returns>RawKind,没有时为 -1</returns>
        public static int GetPaperSizeRawKind(string printerName, string paperName)
        {
            if (!GetPrinterList().Contains(printerName))
                return -1;
            PrinterSettings settings = new PrinterSettings();
            settings.PrinterName = printerName;
            foreach (PaperSize size in settings.PaperSizes)
            {
                if (size.PaperName == paperName)
                    return size.RawKind;
            }
            return -1;
        }
    }
}
