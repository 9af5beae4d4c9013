using System;
using System.Text;

namespace Melvitia.StringUtils
{
    /// <summary>
    /// <see cref="StringBuilder"/> helpers for building indented, line based texts.
    /// </summary>
    public static class StringBuilderExtensions
    {
        /// <summary>
        /// Append each line of <paramref name="text"/> on a line of its own, with <paramref name="indent"/> spaces before it.
        /// A text that ends with a line break gets no second one; a null text gives an empty line.
        /// </summary>
        public static StringBuilder AppendTextWithIndent(this StringBuilder builder, string text, int indent = 0)
        {
            if (String.IsNullOrEmpty(text))
            {
                return builder.AppendLine();
            }

            text = text.Replace("\r\n", "\n");
            if (text.EndsWith("\n"))
            {
                text = text.Substring(0, text.Length - 1);
            }

            foreach (string line in text.Split('\n'))
            {
                builder.Append(' ', line.Length > 0 ? indent : 0).AppendLine(line);
            }

            return builder;
        }

        /// <summary>
        /// Append <paramref name="bullet"/>, <paramref name="text"/> and a line break.
        /// </summary>
        public static StringBuilder AppendListItem(this StringBuilder builder, string bullet, string text)
        {
            return builder.Append(bullet).AppendLine(text);
        }
    }
}
