/*
 * Converts column objects for designer code serialization and for display as text. CanConvertTo
 * and ConvertTo accept the same two targets, InstanceDescriptor and string, and pass any other
 * target to the base TypeConverter. The descriptor describes a call to an eighteen-argument
 * constructor, from which the column can be rebuilt.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Drawing;
using System.Reflection;
using System.ComponentModel.Design.Serialization;

namespace Alnonix.SftTreeNET
{
	/// <summary>
	/// Type converter for column objects, supporting conversion to an
	/// InstanceDescriptor for designer serialization and to a string.
	/// </summary>
	internal class ColumnConverter:TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context,Type destinationType)   
		{
			if(destinationType==typeof(InstanceDescriptor))   
			{
				return true;
			}
			if (destinationType==typeof(string))   
			{
				return true;
			}
			return(base.CanConvertTo(context,destinationType));
		}

		public override object ConvertTo(ITypeDescriptorContext context,CultureInfo culture, object value,Type destinationType)   
		{     
			if(destinationType==typeof(InstanceDescriptor))   
			{       
				ColumnClass col=(ColumnClass)value;
				// The type list must match, position for position, the argument array built below;
				// reordering either one alone makes the rebuilt column get values in the wrong
				// slots.
				ConstructorInfo ci=typeof(ColumnClass).GetConstructor(new Type[]{
																				    typeof(int),typeof(int),typeof(bool),typeof(bool),
																				    typeof(bool),typeof(int),typeof(int),typeof(bool),
																				    typeof(bool),typeof(bool),typeof(bool),typeof(bool),
																				    typeof(bool),typeof(Color),typeof(Color),typeof(Color),
																				    typeof(Color),typeof(GridLinesOptStyleEnum)
																				});
				// Width is taken from the _Width field, not a property, and is the first
				// constructor argument.
				return(new InstanceDescriptor(ci,new object[]{
																 col._Width,col.Position,col.Resizable,col.Reorderable,
																 col.KeepPosition,col.MinWidth,col.MaxWidth,
																 col.MergeWithNextDefault,col.MergeWithLowerDefault,
																 col.AllowMergeFromPreviousDefault,col.AllowMergeFromUpperDefault,
																 col.ShowToolTips,col.ShowHierarchy,col.BackColor,col.ForeColor,
																 col.BackColorSelected,col.ForeColorSelected,col.GridLines
															 }));
			}
			else if(destinationType==typeof(string))   
			{    
				// A null column becomes an empty string instead of throwing on the cast.
				if (value==null)   
				{
					return("");
				}   
				else   
				{
					ColumnClass col=(ColumnClass)value;
					return(col.ToString());
				}
			}
			return(base.ConvertTo(context,culture,value,destinationType));
		}
	}
}
