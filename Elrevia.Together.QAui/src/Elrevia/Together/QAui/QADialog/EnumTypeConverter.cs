/*
 * Maps stored parameter values to display names and back for a property grid, using a two-column
 * table whose rows pair a stored value with its display text. ConvertTo looks a stored string up
 * in column 0 and shows column 1. ConvertFrom does the reverse, looking the chosen display text up
 * in column 1 and returning column 0. GetStandardValues offers column 1 as the drop-down list, and
 * because the values are exclusive the user can only pick from that list.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Collections;

namespace Elrevia.Together.QAui.QADialog
{
    /// <summary>
    /// Converts between stored parameter values and their displayed names.
    /// </summary>
    public class EnumTypeConverter : TypeConverter
    {
        /// <summary>
        /// Row i holds the stored value at [i,0] and the display text at [i,1]. Both columns are
        /// searched linearly from row 0, and the first match wins.
        /// </summary>
        protected string[,] myData;

        public EnumTypeConverter(string[,] data) : base()
        {
            this.myData = data;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return (typeof(string) == sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return (typeof(string) == destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string svalue = value as string;
            if (svalue != null)
            {
                for (int i = 0; i < myData.GetLength(0); i++)
                {
                    // Example: with rows {"0","Info"} and {"1","Warning"}, choosing "Warning"
                    // returns "1". A string that is not in the table is returned unchanged.
                    if (myData[i, 1].Equals(svalue))
                    {
                        return myData[i, 0];
                    }
                }
                return(svalue);
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            string rc = null;
            if (value != null && value.GetType() == typeof(string))
            {
                for (int i = 0; i < myData.GetLength(0); i++)
                {
                    if (myData[i, 0].Equals(value))
                    {
                        return myData[i, 1];
                    }
                }
            }
            rc = value as string;
            return rc;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (typeof(string) == context.PropertyDescriptor.PropertyType)
            {
                ArrayList list = new ArrayList();
                for (int i = 0; i < myData.GetLength(0); i++)
                {
                    // Only the display column is offered, so the grid shows localized names while
                    // ConvertFrom turns the pick back into the stored value.
                    list.Add(myData[i, 1]);
                }
                return new StandardValuesCollection(list);
            }
            return base.GetStandardValues(context);
        }

    }
}
