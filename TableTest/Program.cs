/*
 * Runs Form1, whose buttons ALM lays out, until the form closes.
 */
using System;
using System.Windows.Forms;

namespace TableTest
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
