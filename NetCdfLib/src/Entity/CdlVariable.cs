/*
 * Describes one netCDF variable with its CF-style attributes, parses its data values and writes
 * its CDL declaration. Setting Factor also stores ReverseFactor, its reciprocal, and DoubleParser
 * multiplies each parsed value by Factor. Write emits the header line, then each attribute that is
 * set, in a fixed order; numbers pass through GetTypedValue so their text carries the CDL suffix
 * of the variable's or the value's type. Dimensions must be set before Write, since the header
 * joins their names.
 */
using NetCdfLib.Attribute;
using System;
using System.IO;
using System.Linq;

namespace NetCdfLib.Entity
{   
	public class CdlVariable
	{		
		public const string GroupName = "variables";

		private CdlTypedValue factor;

		
		public int Id { get; set; }

		
		public VariableType Type { get; set; }

		
		public string Name { get; set; }

		
		public string StandardName { get; set; }

		
		public string LongName { get; set; }

		
		public string Units { get; set; }

		
		public string Bounds { get; set; }

		
		public CdlTypedValue Offset { get; set; }

		
		public CdlTypedValue Factor
		{
			get
			{
				return this.factor;
			}
			set
			{
				this.factor = value;
				// A null value throws here, and a factor of 0 gives an infinite reciprocal.
				// Example: factor 0.01 gives a ReverseFactor of 100 with the same type.
				this.ReverseFactor = new CdlTypedValue( this.factor.Type, 1.0 / value.Value );
			}
		}
		
		public CdlTypedValue ReverseFactor { get; protected set; }

		public double? ValidMin { get; set; }
		public double? ValidMax { get; set; }
		public double? FillValue { get; set; }
		public string CellMethods { get; set; }

		public CalendarType? Calendar { get; set; }

		public CdlDimensions[] Dimensions { get; set; }
		public ushort[] FlagMasks { get; set; }
		public string FlagMeanings { get; set; }

		public CdlVariable( VariableType type, string name )
		{
			this.Type = type;
			this.Name = name;
		}

		public CdlVariable( int id, VariableType type, string name ) : this( type, name )
		{
			this.Id = id;
		}

		/// <summary>
		/// This constructor gives the variable the type TByte.
		/// </summary>
		public CdlVariable( string name, CdlDimensions[] dimensions ) : this( VariableType.TByte, name )
		{
			this.Dimensions = dimensions;			
		}

		public CdlVariable( VariableType type, string name, string standardName, string longName ) : this( type, name )
		{
			this.StandardName = standardName;
			this.LongName = longName;
		}

		/// <summary>
		/// Truncates toward zero after scaling. Example: "7" with Factor 0.5 gives 3.5, then 3; "_"
		/// still gives null.
		/// </summary>
		public int? IntParser( string value )
		{
			var d = this.DoubleParser( value );
			if( !d.HasValue )
			{
				return null;
			}
			return (int)d.Value;
		}

		public double? DoubleParser( string value )
		{
			// "_" marks a missing value in CDL data and becomes null.
			if( "_".Equals( value ) )
			{
				return null;
			}
			else
			{
				// double.Parse throws on text that is not a number.
				double ret = double.Parse( value );
				if( this.Factor != null )
				{
					ret *= this.Factor.Value;
				}
				return ret;
			}
		}

		public void Write( StreamWriter writer )
		{
			this.WriteHeader( writer );

			this.WriteString( writer, "standard_name", this.StandardName );
			this.WriteString( writer, "long_name", this.LongName );
			this.WriteString( writer, "units", this.Units );
			this.WriteString( writer, "bounds", this.Bounds );

			this.WriteTypedValue( writer, "add_offset", this.Offset );
			this.WriteTypedValue( writer, "scale_factor", this.Factor );

			this.WriteTypedNumber( writer, "valid_min", this.ValidMin, this.Type );
			this.WriteTypedNumber( writer, "valid_max", this.ValidMax, this.Type );
			this.WriteString( writer, "cell_methods", this.CellMethods );
			// The calendar is written by its enum label, so None appears as "none".
			this.WriteString( writer, "calendar", ( this.Calendar.HasValue ) ? LabeledEnumAttribute.GetLabel( this.Calendar.Value ) : null );
			this.WriteTypedNumber( writer, "_FillValue", this.FillValue, this.Type );
			this.WriteString( writer, "flag_meanings", this.FlagMeanings );
			this.WriteFlagMasks( writer, "flag_masks", this.FlagMasks, this.Type );
		}

		public string GetFillValue()
		{
			if( ! this.FillValue.HasValue )
			{
				// Without a fill value the text "-1" is returned, with no type suffix.
				return "-1";
			}
			return this.GetTypedValue( this.FillValue.Value, this.Type );
		}

		#region protected methods

		protected void WriteHeader( StreamWriter writer )
		{
			// Null Dimensions throws here; an empty array writes "name()". Example: float "temp"
			// over time and lat gives "    float temp(time, lat);".
			string dimensions = string.Join( ", ", this.Dimensions.Select( d => d.Name ) );
			string str = string.Format( "    {0} {1}({2});", LabeledEnumAttribute.GetLabel( this.Type ), this.Name, dimensions );
			writer.WriteLine( str );
		}

		protected void WriteString( StreamWriter writer, string attributeName, string value )
		{
			if( string.IsNullOrEmpty( value ) )
			{
				return;
			}
			// Backslashes are doubled first so the ones added before quotes and for newlines are
			// not doubled again; empty or null values write nothing.
			this.WriteAttribute( writer, attributeName, string.Format( "\"{0}\"", value.Replace( "\\", "\\\\" ).Replace( "\"", "\\\"" ).Replace( "\n", "\\n" ) ) );
		}

		protected void WriteDouble( StreamWriter writer, string attributeName, double? value )
		{
			if( ! value.HasValue )
			{
				return;
			}
			this.WriteAttribute( writer, attributeName, value.ToString() );
		}

		protected void WriteTypedNumber( StreamWriter writer, string attributeName, double? value, VariableType type )
		{
			if( ! value.HasValue )
			{
				return;
			}
			var s = this.GetTypedValue( value.Value, type );
			this.WriteAttribute( writer, attributeName, s );
		}

		protected void WriteTypedValue( StreamWriter writer, string attributeName, CdlTypedValue value )
		{
			if( value == null )
			{
				return;
			}
			var s = this.GetTypedValue( value.Value, value.Type );
			this.WriteAttribute( writer, attributeName, s );
		}

		protected void WriteFlagMasks( StreamWriter writer, string attributeName, ushort[] flagMasks, VariableType type )
		{
			if( flagMasks == null )
			{
				return;
			}
			// Each mask takes the variable's type suffix; masks 1 and 2 on a byte variable give
			// "1b, 2b".
			var masks = flagMasks.Select( f => this.GetTypedValue( f, type ) ).ToArray();
			this.WriteAttribute( writer, attributeName, string.Join( ", ", masks ) );
		}

		/// <summary>
		/// The custom format strings copy b, s and f as literal suffixes; integer types are
		/// rounded, so 3.7 as TByte gives "4b". Float and double keep at least one decimal, so 2
		/// gives "2.0f" or "2.0". Other types use the default format with no suffix.
		/// </summary>
		protected string GetTypedValue( double value, VariableType type )
		{
			if( type == VariableType.TByte )
			{
				return value.ToString( "0b" );
			}
			if( type == VariableType.TShort )
			{
				return value.ToString( "0s" );
			}
			if( type == VariableType.TInt )
			{
				return value.ToString( "0" );
			}
			if( type == VariableType.TFloat )
			{
				return value.ToString( "0.0#################f" );
			}
			if( type == VariableType.TDouble )
			{
				return value.ToString( "0.0#################" );
			}
			return value.ToString();
		}

		protected void WriteAttribute( StreamWriter writer, string attributeName, string value )
		{
			// Example: variable "temp", attribute "units", value "\"K\"" gives "      temp:units =
			// "K";".
			string str = string.Format( "      {0}:{1} = {2};", this.Name, attributeName, value );
			writer.WriteLine( str );
		}

		#endregion
	}
}
