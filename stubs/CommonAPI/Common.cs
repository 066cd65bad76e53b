// Stand-in for the shared CommonAPI library, which can't be had here: only the members that
// LCDTest calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace CommonAPI
{
    public static class Common
    {
        /// <summary>
        /// Puts a label showing the form's text at the given bounds on the form.
        /// </summary>
        public static void AddLabel(Form form, int x, int y, int width, int height)
        {
            Label label = new Label();
            label.Bounds = new System.Drawing.Rectangle(x, y, width, height);
            label.Text = form.Text;
            form.Controls.Add(label);
        }

        /// <summary>
        /// Writes status=text under [section] in an INI file, creating the file and the section
        /// when they are missing and replacing an earlier value of the key in that section.
        /// </summary>
        public static void WriteLogFile(String file, String section, String status, String text)
        {
            List<String> lines = new List<String>();
            if (File.Exists(file)) {
                lines.AddRange(File.ReadAllLines(file));
            }

            int start = lines.FindIndex(l => l.Trim().Equals("[" + section + "]", StringComparison.OrdinalIgnoreCase));
            if (start < 0) {
                lines.Add("[" + section + "]");
                start = lines.Count - 1;
            }

            int end = start + 1;
            while (end < lines.Count && !lines[end].TrimStart().StartsWith("[")) {
                end++;
            }

            String entry = status + "=" + text;
            int key = lines.FindIndex(start + 1, end - start - 1, l => l.Split('=')[0].Trim().Equals(status, StringComparison.OrdinalIgnoreCase));
            if (key >= 0) {
                lines[key] = entry;
            }
            else {
                lines.Insert(end, entry);
            }

            File.WriteAllLines(file, lines);
        }
    }
}
