using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ReportManager
{
    // The UITypeEditors the property rows name: caption dialog, extra texts, table columns and
    // chart series, page setup, and nested tables.

    /// <summary>Edits a caption in a small dialog with buttons that insert the [Date], [Time], [Page#] and [Total#] placeholders.</summary>
    internal class TextCaptionEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (Form dlg = new Form())
            {
                dlg.Text = context?.PropertyDescriptor?.DisplayName ?? "";
                dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
                dlg.MinimizeBox = dlg.MaximizeBox = false;
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.ClientSize = new Size(360, 150);
                TextBox text = new TextBox { Multiline = true, Text = value as string ?? "", Bounds = new Rectangle(8, 8, 344, 70) };
                dlg.Controls.Add(text);
                string[] marks = { "[Date]", "[Time]", "[Page#]", "[Total#]" };
                for (int i = 0; i < marks.Length; i++)
                {
                    string mark = marks[i];
                    Button b = new Button { Text = mark, Bounds = new Rectangle(8 + i * 86, 84, 80, 24) };
                    b.Click += (s, e) => { text.SelectedText = mark; text.Focus(); };
                    dlg.Controls.Add(b);
                }
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(196, 118, 75, 24) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(277, 118, 75, 24) };
                dlg.Controls.Add(ok);
                dlg.Controls.Add(cancel);
                dlg.AcceptButton = ok;
                dlg.CancelButton = cancel;
                IWindowsFormsEditorService svc = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                DialogResult r = svc != null ? svc.ShowDialog(dlg) : dlg.ShowDialog();
                return r == DialogResult.OK ? text.Text : value;
            }
        }
    }

    /// <summary>Opens the editor of a section's extra texts (FmEditExtraTexts), or of the chart series (FmEditColumns).</summary>
    internal class SubUIEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            SubPropertiesInputSets sets = value as SubPropertiesInputSets;
            if (sets == null || sets.parentForm == null)
                return value;
            Form dlg;
            if (sets.type == SectionType.Chart || sets.type == SectionType.Table)
                dlg = new FmEditColumns { parentWnd = sets.parentForm, _type = sets.type };
            else
                dlg = new FmEditExtraTexts(sets.type) { parentWnd = sets.parentForm };
            using (dlg)
            {
                IWindowsFormsEditorService svc = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                if (svc != null) svc.ShowDialog(dlg); else dlg.ShowDialog();
            }
            return value;
        }
    }

    /// <summary>Opens FmEditColumns for the table columns (or, on the chart's values row, for the series).</summary>
    internal class EditorOfTable : SubUIEditor
    {
    }

    /// <summary>Edits the paper (PageSetup value) in FmPageSetup.</summary>
    internal class PageSetupEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            PageSetup setup = value as PageSetup;
            if (setup == null)
                return value;
            using (FmPageSetup dlg = new FmPageSetup(2))
            {
                dlg.SetData(setup);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    PageSetup result = dlg.GetData();
                    if (result != null)
                        return result;
                }
            }
            return value;
        }
    }

    /// <summary>Rows whose value is a nested table: it is edited in place by expanding the row, so there is no dialog.</summary>
    internal class UIConverter : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.None;
    }
}

namespace Language
{
    /// <summary>Keyword colouring for SyntaxEditor: the caption placeholders.</summary>
    internal class Parser
    {
        private static readonly string[] keyWords = { "[Date]", "[Time]", "[Page#]", "[PageNumber]", "[Total#]", "[TotalPages]" };

        public bool IsKeyWord(string word, ref Color color)
        {
            foreach (string k in keyWords)
            {
                if (string.Equals(k, word, StringComparison.OrdinalIgnoreCase))
                {
                    color = Color.Blue;
                    return true;
                }
            }
            return false;
        }
    }
}
