using System;

namespace NcLib
{
	public class NcException : Exception
	{
		public enum NcCode
		{
			NC_ERR = -1,
			NATIVE_ERR = -2,
			MANAGE_ERR = -3,
		}

		public Enum Result { get; set; }

		public int NcStatus { get; set; }

		public string NcMessage { get; set; }

		public string File { get; set; }

		public string Func { get; set; }

		public int Line { get; set; }

		public NcException()
		{
		}

		public NcException(Enum result, string msg, string file, string func, int line)
		{
			Result = result;
			// This constructor always sets NcStatus to 0; only the settable properties carry a
			// native status.
			NcStatus = 0;
			NcMessage = msg;
			File = file;
			Func = func;
			Line = line;
		}

		public override string ToString()
		{
			// Each field goes on its own line after the base text, for logs and message boxes.
			return string.Format("{0}\r\nResult {1}\r\nStatus {2}\r\nMessage {3}\r\nFile {4}\r\nFunc {5}\r\nLine {6}",
				base.ToString(), Result, NcStatus, NcMessage, File, Func, Line);
		}
	}
}
