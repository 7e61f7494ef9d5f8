/*
 * Runs the GetRanges window as the main form until that window closes.
 */
using System;
using System.Windows.Forms;

namespace GetRanges
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new GetRanges());
        }
    }
}
