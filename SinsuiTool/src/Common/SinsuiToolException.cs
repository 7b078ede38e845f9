/*
 * Exception that carries its own settable ErrorMessage beside the base message.
 */
using System;
using System.Windows.Forms;

namespace SinsuiTool.Common
{
    class SinsuiToolException : Exception
    {
        public string ErrorMessage { get; set; }
    }
}
