using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Navigation;

namespace ExternalUI_Panels.Converter
{
    /// <summary>
    /// Turns text that contains one single-quoted anchor tag into inlines on the TextBlock passed
    /// in as the first binding value.
    /// </summary>
    public class HyperlinkTextConverter : IMultiValueConverter
    {
   
        // Regex explanation :
        // textBeforeLink : grabs any text at the beginning that is not a link ; the "?" after the "*" provides a "non greedy" match, allowing subsequent groups to find matches
        // link : obtains the href attribute of the anchor tag
        // textLink : obtains the inner HTML of the anchor tag
        // textAfterLink : same as textBeforeLink
        static readonly Regex regex = new Regex(@"(?<textBeforeLink>.*?)\<a\s+href='(?<link>[^']+)'\>(?<textLink>.*?)\</a\>(?<textAfterLink>.*)", RegexOptions.Compiled);

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var textBlock = values[0] as TextBlock;
            // This throws if values[1] is null. values[0] must be a TextBlock, or the Add calls
            // below throw.
            var text = values[1].ToString();
            textBlock.Inlines.Clear();

            // The last group is greedy, so a string has at most one match. Any later anchor tags
            // end up in textAfterLink as literal text.
            foreach (Match match in regex.Matches(text))
            {
                // Extract values
                string textBeforeLink = match.Groups["textBeforeLink"].Value;
                string link = match.Groups["link"].Value;
                string textLink = match.Groups["textLink"].Value;
                string textAfterLink = match.Groups["textAfterLink"].Value;
                // Prepare link
                var hyperlink = new Hyperlink();
                // An absolute URI is required here. For a relative href such as 'page.html', the
                // Uri constructor throws.
                hyperlink.NavigateUri = new Uri(link);
                hyperlink.RequestNavigate += Hyperlink_RequestNavigate;
                hyperlink.Inlines.Add(textLink);
                // Add values to output
                textBlock.Inlines.Add(textBeforeLink);
                textBlock.Inlines.Add(hyperlink);
                textBlock.Inlines.Add("\n\n");
                // Text after the link is shown in red and separated from the link by a blank line.
                textBlock.Inlines.Add(new Run(textAfterLink) { Foreground = Brushes.Red });
            }

            // Nothing was found as a link, so just output text as normal
            if (!string.IsNullOrWhiteSpace(textBlock.Text))
            {
                return textBlock.Text;
            }

            return text;
        }

        void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Opens the URI with the shell's default handler. Marking the event handled stops WPF
            // from navigating on its own.
            Process.Start(e.Uri.ToString());
            e.Handled = true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

}
