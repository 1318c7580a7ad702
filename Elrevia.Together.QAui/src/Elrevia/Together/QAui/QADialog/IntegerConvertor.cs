/*
 * Rejects integer parameter input outside the parameter's own MinValue and MaxValue, then lets the
 * unsigned-integer converter produce the value.
 */
using System;
using Elrevia.Together.QAui.Core.Registry;
using System.ComponentModel;
using System.Globalization;

namespace Elrevia.Together.QAui.QADialog
{
    /// <summary>
    /// Descriprion of class IntegerConvertor.
    /// This class is needed for MinValue and MaxValue parameters
    /// </summary>

    public class IntegerConvertor : UInt32Converter
    {
        private long max;

        private long min;

        private string name;

        public IntegerConvertor(CommonParameter objParameter): base()
        {
            // Bounds are parsed once, so MinValue and MaxValue must be numeric strings or
            // construction throws.
            min = long.Parse(objParameter.MinValue);
            max = long.Parse(objParameter.MaxValue);
            name = objParameter.DisplayName;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            long intValue = uint.Parse(value.ToString());
            // The text is parsed as uint first, so "-1" fails to parse before any bounds test.
            // Example: with min 1 and max 10, "12" throws the localized bounds message naming the
            // parameter, while "5" goes on to the base conversion.
            if (intValue < min || intValue > max)
            {
                String message =  QAResources.GetString("integer.parameter.bounds", name, min.ToString(), max.ToString());
                throw new Exception(message);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
