/*
 * Shows the RowHeadersClass value in a property grid as an expandable entry with a fixed label.
 * Every conversion other than to string is left to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Globalization;
using System.Security;
using System.Security.AccessControl;

namespace Alnonix.SftTreeNET
{
    /// <summary>
    /// Converter for the RowHeadersClass
    /// </summary>
    internal class RowHeadersClassConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(
           ITypeDescriptorContext context,
           Type destinationType
        ) {
           if (destinationType == typeof(string))
              return true;
           return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destinationType) {
            // The value is never read, so the label is the same for every value, including null;
            // its sub-properties appear only when the entry is expanded.
            if (destinationType == typeof(string)) {
                return "(RowHeadersClass)";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
