/*
 * Empty base class that ContourConvertInfo and MeshConvertInfo both derive from.
 */
using System;

namespace SinsuiTool.BuisinessLogic.Convert
{
    public class ConvertInfo
    {
        public ConvertInfo()
        {
        }
    }
}
