/*
 * One-way WPF converter that shows a bound XML string as its text content.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Xml.Linq;

namespace Toolbox.Core.BaseGUI.Views
{
    /// <summary>
    /// Shows a description's text element as plain text, without its markup.
    /// </summary>
    public class XmlTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // For example, "<p>a <b>b</b></p>" shows as "a b" and null shows as empty. Text
                // that is not well-formed XML, or a value that is not a string, makes this throw,
                // and the value is returned unchanged.
                return value == null ? "" : XElement.Parse((string)value).Value;
            }
            catch (Exception)
            {
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
