/*
 * Runs the netCDF tools nccopy, ncdump and ncgen as child processes to convert between binary
 * netCDF and CDL text, and to read a file's header into a Cdl. GetNetCdfHeader copies the input to
 * classic format, dumps it as NcML XML and parses dimensions, then global attributes, then
 * variables, which look their dimensions up by name among those already read. Every tool call goes
 * through Execute, which returns the exit code, and messages go through LogWriter. Intermediate
 * files are removed in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using System.Diagnostics;
using System.IO;
using NetCdfLib.Entity;
using NetCdfLib.Attribute;

namespace NetCdfLib
{
	
	public class NetCdfUtility
	{
		/// <summary>
		/// Any caller may replace this to redirect log messages; by default they go to the console.
		/// </summary>
		public static Action<string> LogWriter = (log) =>
		{
			Console.WriteLine(log);
		};

		/// <summary>
		/// Returns null if a tool fails or no NcML file appears; elements that cannot be parsed are
		/// logged and skipped.
		/// </summary>
		public static Cdl GetNetCdfHeader( string ncFilePath )
		{
			var cdl = new Cdl();
			// A relative path is resolved before the working directory is switched below.
			ncFilePath = Path.GetFullPath( ncFilePath );

			var ncmlPath = ncFilePath + ".NcML";
			try
			{
				var classicPath = ncFilePath + ".nc";
				var currDir = Directory.GetCurrentDirectory();
				var workDir = Path.GetDirectoryName( ncFilePath );
				var ncFileName = Path.GetFileName( ncFilePath );
				try
				{
					// Switching the process-wide current directory lets ncdump's bare file name
					// resolve here.
					Directory.SetCurrentDirectory( workDir );
					if( Execute( "nccopy", string.Format( "-k classic \"{0}\" \"{1}\"", ncFilePath, classicPath ) ) != 0 )
					{
						return null;
					}
					// ncdump -x writes NcML to standard output, which Execute copies into
					// ncmlPath.
					if( Execute( "ncdump", string.Format( "-x \"{0}\"", Path.GetFileName( classicPath ) ), ncmlPath ) != 0 )
					{
						return null;
					}

					if( !File.Exists( ncmlPath ) )
					{
						return null;
					}
				}
				finally
				{
					// Runs on the early returns too, restoring the directory and removing the
					// classic copy.
					Directory.SetCurrentDirectory( currDir );
					if( File.Exists( classicPath ) )
					{
						File.Delete( classicPath );
					}
				}
				var xd = XDocument.Load( ncmlPath );
				// ncdump writes the NcML namespace as http or https depending on its version.
				XNamespace ncml = xd.Root.Name.Namespace;
				// Dimensions are read first because GetVariable resolves shape names against them.
				foreach( var x in xd.Root.Elements( ncml + "dimension" ) )
				{
					var dim = GetDimension( x );
					if( dim != null )
					{
						cdl.Dimensions.Add( dim );
					}
				}

				foreach( var x in xd.Root.Elements( ncml + "attribute" ) )
				{
					var attr = GetAttribute( x );
					if( attr != null )
					{
						cdl.GlobalAttributes.Add( attr );
					}
				}

				foreach( var x in xd.Root.Elements( ncml + "variable" ) )
				{
					var v = GetVariable( x, cdl.Dimensions );
					if( v != null )
					{
						cdl.Variables.Add( v );
					}
				}
			}
			finally
			{
				// The NcML file is kept instead when a file named "exclude" sits beside it.
				DeleteFile( ncmlPath );
			}
			return cdl;
		}

		/// <summary>
		/// The types GetVariableType matches against; TNat is left out, so "NotAType" never
		/// resolves.
		/// </summary>
		static VariableType[] types = new VariableType[]
		{
			VariableType.TByte,
			VariableType.TUByte,
			VariableType.TChar,
			VariableType.TShort,
			VariableType.TUShort,
			VariableType.TInt,
			VariableType.TUInt,
			VariableType.TInt64,
			VariableType.TUInt64,
			VariableType.TDouble,
			VariableType.TFloat,
			VariableType.TString,
		};
		static CdlDimensions GetDimension( XElement xelem )
		{
			string name = string.Empty;
			int len = 0;

			var nameAttr = xelem.Attribute( "name" );
			if( nameAttr == null )
			{
				LogWriter( string.Format( "name doesn't exist. {0}", xelem ) );
				return null;
			}
			name = nameAttr.Value;

			var lenAttr = xelem.Attribute( "length" );
			// A missing or non-integer length drops the dimension.
			if( lenAttr == null || ! int.TryParse( lenAttr.Value, out len ) )
			{
				LogWriter( string.Format( "length doesn't exist. {0}", xelem ) );
				return null;
			}

			return new CdlDimensions( name, len );
		}

		static CdlGlobalAttribute GetAttribute( XElement xelem )
		{
			string name = string.Empty;
			VariableType type = VariableType.TChar;
			string value = string.Empty;

			var attrAttr= xelem.Attribute( "name" );
			if( attrAttr == null )
			{
				LogWriter( string.Format( "name doesn't exist. {0}", xelem ) );
				return null;
			}
			name = attrAttr.Value;

			var valAttr = xelem.Attribute( "value" );
			if( valAttr == null )
			{
				LogWriter( string.Format( "value doesn't exist. {0}", xelem ) );
				return null;
			}
			value = valAttr.Value;

			// Only type "double" yields a number; any other type, including int, stays text.
			// Example: type "int", value "5" is kept as "5" and written in quotes.
			var typeAttr = xelem.Attribute( "type" );
			if( typeAttr != null )
			{
				if( "double".Equals( typeAttr.Value ) )
				{
					type = VariableType.TDouble;
				}
			}

			if( type == VariableType.TDouble )
			{
				double valueD;
				if( !double.TryParse( value, out valueD ) )
				{
					LogWriter( string.Format( "value doesn't double. {0}", xelem ) );
					return null;
				}
				return new CdlGlobalAttribute( name, valueD );
			}
			else
			{
				return new CdlGlobalAttribute( name, value );
			}
		}
		static CdlVariable GetVariable( XElement xelem, List<CdlDimensions> allDimensions )
		{
			string name = string.Empty;
			VariableType? type = VariableType.TChar;
			var dims = new List<CdlDimensions>();

			var nameAttr = xelem.Attribute( "name" );
			if( nameAttr == null )
			{
				LogWriter( string.Format( "name doesn't exist. {0}", xelem ) );
				return null;
			}
			name = nameAttr.Value;

			var typeAttr = xelem.Attribute( "type" );
			if( typeAttr == null )
			{
				LogWriter( string.Format( "type doesn't exist. {0}", xelem ) );
				return null;
			}
			type = GetVariableType( typeAttr.Value );
			if( ! type.HasValue )
			{
				LogWriter( string.Format( "type doesn't type. {0}", xelem ) );
				return null;
			}

			var shapeAttr = xelem.Attribute( "shape" );
			if( shapeAttr == null )
			{
				// A scalar variable has no shape and no dimensions.
				return new CdlVariable( type.Value, name ){ Dimensions = dims.ToArray() };
			}
			// An empty shape is a scalar too, so empty names are dropped.
			var shape = shapeAttr.Value.Split( new[]{ ' ' }, StringSplitOptions.RemoveEmptyEntries );
			foreach( var dim in shape )
			{
				// Exact, case-sensitive match; two dimensions with the same name make
				// SingleOrDefault throw.
				var d = allDimensions.SingleOrDefault( dd => dd.Name.Equals( dim ) );
				if( d == null )
				{
					LogWriter( string.Format( "dimension doesn't exist. {0}", xelem ) );
					return null;
				}
				dims.Add( d );
			}

			return new CdlVariable( type.Value, name ){ Dimensions = dims.ToArray() };
		}

		static VariableType? GetVariableType( string type )
		{
			if( string.IsNullOrEmpty( type ) )
			{
				return null;
			}
			// Labels compare case-sensitively, so "Float" would not match.
			foreach( var t in types )
			{
				if( LabeledEnumAttribute.GetLabel( t ).Equals( type ) )
				{
					return t;
				}
			}
			return null;
		}

		/// <summary>
		/// Copies the input to classic format beside the output, then dumps it as CDL text into
		/// cdlFilePath. Returns the first nonzero exit code, or -1 if a tool cannot start.
		/// </summary>
		public static int Nc2Cdl( string ncFilePath, string cdlFilePath )
		{
			var directory = Path.GetDirectoryName( Path.GetFullPath( cdlFilePath ) );
			if( !Directory.Exists( directory ) )
			{
				Directory.CreateDirectory( directory );
			}

			var workPath = cdlFilePath + ".nc";
			try
			{
				var ret = Execute( "nccopy", string.Format( "-k classic \"{0}\" \"{1}\"", ncFilePath, workPath ) );
				if( ret != 0 )
				{
					return ret;
				}

				return Execute( "ncdump", string.Format( "\"{0}\"", workPath ), cdlFilePath );
			}
			finally
			{
				if( File.Exists( workPath ) )
				{
					File.Delete( workPath );
				}
			}
		}

		/// <summary>
		/// Builds a netCDF-4 file from the CDL with ncgen, then nccopy -d9 writes it to ncFilePath
		/// with deflate level 9. Returns the first nonzero exit code.
		/// </summary>
		public static int Cdl2Nc( string ncFilePath, string cdlFilePath )
		{
			var workPath = cdlFilePath + ".nc";
			try
			{
				var ret = Execute( "ncgen", string.Format( "-k nc4 -o \"{0}\" \"{1}\"", workPath, cdlFilePath ) );
				if( ret != 0 )
				{
					return ret;
				}

				return Execute( "nccopy", string.Format( "-d9 \"{0}\" \"{1}\"", workPath, ncFilePath ) );
			}
			finally
			{
				if( File.Exists( workPath ) )
				{
					File.Delete( workPath );
				}
			}
		}

		/// <summary>
		/// Starts the tool without a shell, captures its output and returns its exit code, or -1
		/// when it cannot be started, for example when it is not on the path. With outputPath,
		/// standard output is written there as raw bytes; otherwise it is read and discarded.
		/// </summary>
		static int Execute( string fileName, string arguments, string outputPath = null )
		{
			Process p = new Process();
			p.StartInfo.FileName = fileName;
			p.StartInfo.UseShellExecute = false;
			p.StartInfo.RedirectStandardError = true;
			p.StartInfo.RedirectStandardOutput = true;
			p.StartInfo.RedirectStandardInput = false;
			p.StartInfo.CreateNoWindow = true;
			p.StartInfo.Arguments = arguments;
			try
			{
				p.Start();
			}
			catch( Win32Exception ex )
			{
				LogWriter( string.Format( "[{0} {1}] {2}", fileName, arguments, ex.Message ) );
				p.Close();
				return -1;
			}

			// Standard error is read in the background while standard output is drained, so
			// neither pipe can fill and stall the tool.
			var errTask = p.StandardError.ReadToEndAsync();
			if( outputPath != null )
			{
				using( var output = File.Create( outputPath ) )
				{
					p.StandardOutput.BaseStream.CopyTo( output );
				}
			}
			else
			{
				p.StandardOutput.ReadToEnd();
			}
			p.WaitForExit();

			var ret = p.ExitCode;
			// Error text is only logged; a zero exit code still counts as success.
			var errStr = errTask.Result;
			if( !string.IsNullOrEmpty( errStr ) )
			{
				LogWriter( string.Format( "[{0} {1}] {2}", fileName, arguments, errStr ) );
			}
			p.Close();
			return ret;
		}

		string CreateCommandPath(string cmd)
		{
			return cmd;
		}

		static void DeleteFile( string filePath )
		{
			// For a bare file name the directory is empty, so "exclude" is looked for in the
			// current directory.
			if( File.Exists( Path.Combine( Path.GetDirectoryName( filePath ), "exclude" ) ) )
			{
				return;
			}
			if( File.Exists( filePath ) )
			{
				File.Delete( filePath );
			}
		}
	}
}
