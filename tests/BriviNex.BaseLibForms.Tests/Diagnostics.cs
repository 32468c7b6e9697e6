using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace BriviNex.BaseLibForms.Tests
{
    /// <summary>Helpers that describe a form (for failure messages and manual checks).</summary>
    internal static class Diagnostics
    {
        public static string DescribeControls(Control root, int depth = 0)
        {
            var builder = new StringBuilder();
            builder.Append(' ', depth * 2).Append(root.GetType().Name).Append(' ').Append(root.Name)
                .Append(root.Visible ? " visible " : " hidden ").Append(root.Dock).Append(' ').Append(root.Bounds)
                .Append(" \"").Append(root.Text).Append('"').AppendLine();
            foreach (Control child in root.Controls)
                builder.Append(DescribeControls(child, depth + 1));
            return builder.ToString();
        }

        public static string DescribeFields(object instance, params string[] names)
        {
            var builder = new StringBuilder();
            foreach (var name in names)
            {
                var field = instance.GetType().GetField(name, System.Reflection.BindingFlags.Instance |
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
                builder.Append(name).Append('=').Append(field?.GetValue(instance) ?? "(null)").Append("; ");
            }
            return builder.ToString();
        }

        public static string DescribeTree(TreeView treeView)
        {
            var builder = new StringBuilder();
            void Add(TreeNodeCollection nodes, int depth)
            {
                foreach (TreeNode node in nodes)
                {
                    builder.Append(' ', depth * 2).Append(node.Text).AppendLine();
                    Add(node.Nodes, depth + 1);
                }
            }
            Add(treeView.Nodes, 0);
            return builder.ToString();
        }

        /// <summary>Saves a picture of the screen area of the form (when BASELIBFORMS_TESTS_SCREENSHOTS names a directory).</summary>
        public static void Screenshot(Form form, string name)
        {
            string directory = Environment.GetEnvironmentVariable("BASELIBFORMS_TESTS_SCREENSHOTS");
            if (string.IsNullOrEmpty(directory))
                return;
            Directory.CreateDirectory(directory);
            using var bitmap = new Bitmap(form.Width, form.Height);
            using (var graphics = Graphics.FromImage(bitmap))
                graphics.CopyFromScreen(form.Location, Point.Empty, form.Size);
            bitmap.Save(Path.Combine(directory, name + ".png"), System.Drawing.Imaging.ImageFormat.Png);
            File.WriteAllText(Path.Combine(directory, name + ".txt"), DescribeControls(form));
        }
    }
}
