/*
 * An ArrayConverter whose ConvertTo renders any value, for any destination type, as an empty
 * string, and which reports standard values as supported.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Velvivel.IC.Configuration.Dictionary
{
    class CustomArrayConverter : ArrayConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            return string.Empty;
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
