using System;
using System.Windows.Forms;

namespace LabelConverterSpirit.WinForm
{
    internal static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.Run(new FormMain());
        }
    }
}
