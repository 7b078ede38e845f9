/*
 * Error records with a 1-based line and column. Readers leave the fields they don't set at their
 * defaults, and CdlReadError mirrors CsvReadError.
 */
namespace csv2map_lib
{
    public class CsvReadError
    {
        public string ErrorFile;
        public int ErrorLine;
        public int ErrorColumn;
        public string ErrorMessage;
        public string ErrorData;
    }

    public class CdlReadError
    {
        public string ErrorFile;
        public int ErrorLine;
        public int ErrorColumn;
        public string ErrorMessage;
        public string ErrorData;
    }
}
