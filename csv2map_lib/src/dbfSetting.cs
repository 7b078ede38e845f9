/*
 * Holds the settings dbfHedWrite reads: the table's last-update date and parallel lists describing
 * each field.
 */
using System;
using System.Collections.Generic;

namespace csv2map_lib
{
    class dbfSetting
    {
        public DateTime LastUpdate;

        /// <summary>
        /// Index i of each list describes field i, so all four lists must keep the same length.
        /// </summary>
        public List<string> FieldName;
        public List<byte> FieldType;
        public List<byte> FieldLength;
        public List<byte> DecimalLength;

        public dbfSetting()
        {
            this.FieldName = new List<string>();
            this.FieldType = new List<byte>();
            this.FieldLength = new List<byte>();
            this.DecimalLength = new List<byte>();
        }
    }
}
