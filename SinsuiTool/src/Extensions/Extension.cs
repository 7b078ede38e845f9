/*
 * Adds Pop to List, which removes and returns the first item; an empty list returns default.
 */
using System.Collections.Generic;
using System.Linq;

using Microsoft.Win32;


namespace SinsuiTool.Extensions
{
    internal static class Extension
    {
        public static T Pop<T>(this List<T> list)
        {
            T popItem = list.FirstOrDefault();
            if (popItem != null)
            {
                list.Remove(popItem);
            }
            return popItem;
        }
    }
}
