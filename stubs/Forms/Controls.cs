// Stands in for Small Visual Basic's library (forms on Windows Forms), see README.md: controls and colours.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using Microsoft.SmallVisualBasic.Library;
using Microsoft.SmallVisualBasic.Library.Internal;
using WF = System.Windows.Forms;

namespace Microsoft.SmallVisualBasic.WinForms
{
    /// <summary>Colours are texts "#AARRGGBB"; "#RRGGBB" and colour names are read too.</summary>
    public static class Colors
    {
        public static Primitive Black { get { return "#FF000000"; } }
        public static Primitive White { get { return "#FFFFFFFF"; } }
        public static Primitive Red { get { return "#FFFF0000"; } }
        public static Primitive Yellow { get { return "#FFFFFF00"; } }

        internal static bool TryParse(string text, out Color color)
        {
            color = Color.Empty;
            text = (text ?? "").Trim();
            uint v;
            if (text.StartsWith("#"))
            {
                if ((text.Length != 7 && text.Length != 9) ||
                    !uint.TryParse(text.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)) return false;
                color = Color.FromArgb((int)(text.Length == 7 ? v | 0xFF000000 : v));
                return true;
            }
            if (text.Length == 0) return false;
            color = Color.FromName(text);
            return color.IsKnownColor;
        }

        internal static string Text(Color c) { return "#" + c.A.ToString("X2") + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2"); }
    }

    public static class Control
    {
        /// <summary>The control named by the last HandleEvents; the event accessors attach to it.</summary>
        internal static string Handled;

        public static void HandleEvents(Primitive control) { Handled = control.ToString(); }

        /// <summary>Click of a label, button, menu item or any control.</summary>
        public static event SmallVisualBasicCallback OnClick
        {
            add
            {
                string name = Handled;
                Ui.Do(() =>
                {
                    object o = Forms.Find(name);
                    var item = o as WF.ToolStripItem;
                    if (item != null) item.Click += (s, e) => value(); else ((WF.Control)o).Click += (s, e) => value();
                });
            }
            remove { }
        }

        /// <summary>Raised when the focus leaves the control (Leave).</summary>
        public static event SmallVisualBasicCallback OnLostFocus
        {
            add { string name = Handled; Ui.Do(() => Forms.Ctl(name).Leave += (s, e) => value()); }
            remove { }
        }

        /// <summary>Focuses the control; a text box keeps its selection (EditBox).</summary>
        public static void Focus(Primitive control)
        {
            Ui.Do(() =>
            {
                var c = Forms.Ctl(control);
                c.Select();
                c.Focus();
            });
        }

        public static Primitive GetBackColor(Primitive control) { return Ui.Get(() => (Primitive)Colors.Text(Forms.Ctl(control).BackColor)); }

        public static void SetBackColor(Primitive control, Primitive color)
        {
            Color c;
            if (Colors.TryParse(color.ToString(), out c)) Ui.Do(() => SetBack(Forms.Ctl(control), c));
        }

        /// <summary>Controls that can't be see-through get the colour made opaque.</summary>
        internal static void SetBack(WF.Control c, Color color)
        {
            try { c.BackColor = color; }
            catch (ArgumentException) { c.BackColor = Color.FromArgb(255, color); }
        }

        public static void SetForeColor(Primitive control, Primitive color)
        {
            Color c;
            if (Colors.TryParse(color.ToString(), out c)) Ui.Do(() => Forms.Ctl(control).ForeColor = c);
        }

        /// <summary>Gives the control the font that change makes from its font; a font that can't be made is ignored.</summary>
        internal static void ChangeFont(Primitive control, Func<Font, Font> change)
        {
            Ui.Do(() =>
            {
                var c = Forms.Ctl(control);
                try { c.Font = change(c.Font); }
                catch (ArgumentException) { }
            });
        }

        internal static void SetStyle(Primitive control, FontStyle style, Primitive on)
        {
            bool yes = Primitive.ConvertToBoolean(on);
            ChangeFont(control, f => new Font(f, yes ? f.Style | style : f.Style & ~style));
        }

        public static void SetFontName(Primitive control, Primitive name)
        {
            string n = name.ToString().Trim();
            if (n.Length > 0) ChangeFont(control, f => new Font(n, f.Size, f.Style, f.Unit));
        }

        /// <summary>The size in pixels, as WPF's.</summary>
        public static void SetFontSize(Primitive control, Primitive size)
        {
            double n = size.Number;
            // WinForms Pixel is a device pixel while WPF's is 1/96 inch, so sizes match WPF only
            // at 96 DPI.
            if (n > 0) ChangeFont(control, f => new Font(f.FontFamily, (float)n, f.Style, GraphicsUnit.Pixel));
        }

        public static void SetFontBold(Primitive control, Primitive bold) { SetStyle(control, FontStyle.Bold, bold); }
        public static void SetFontItalic(Primitive control, Primitive italic) { SetStyle(control, FontStyle.Italic, italic); }

        /// <summary>Shows the message beside the control (an ErrorProvider per form); "" clears it.</summary>
        public static void SetError(Primitive control, Primitive message)
        {
            string m = message.ToString();
            Ui.Do(() =>
            {
                var c = Forms.Ctl(control);
                var f = (SvbForm)c.FindForm();
                if (f.Errors == null) f.Errors = new WF.ErrorProvider(f) { BlinkStyle = WF.ErrorBlinkStyle.NeverBlink };
                f.Errors.SetError(c, m);
                if (m.Length == 0) f.WithError.Remove(c); else f.WithError.Add(c);
            });
        }

        /// <summary>A colour dialog starting at the control's back colour; OK makes the colour chosen its back colour.</summary>
        public static void ChooseBackColor(Primitive control)
        {
            Ui.Do(() =>
            {
                var c = Forms.Ctl(control);
                using (var d = new WF.ColorDialog { Color = c.BackColor, FullOpen = true })
                    if (d.ShowDialog(c.FindForm()) == WF.DialogResult.OK) SetBack(c, d.Color);
            });
        }
    }

    /// <summary>
    /// Text boxes. The program sees CrLf between lines and counts positions from 1; the native text keeps
    /// LF (what Mono puts where Enter is pressed), possibly mixed with CrLf, and counts from 0.
    /// </summary>
    public static class TextBox
    {
        static WF.TextBoxBase Tb(Primitive control) { return (WF.TextBoxBase)Forms.Ctl(control); }

        /// <summary>How many characters native character i is in the CrLf text: 2 for a lone LF.</summary>
        static int Width(string t, int i) { return t[i] == '\n' && (i == 0 || t[i - 1] != '\r') ? 2 : 1; }

        /// <summary>The 0-based position in the CrLf text of native position n.</summary>
        static int ToProgram(string t, int n)
        {
            int p = 0;
            for (int i = 0; i < n && i < t.Length; i++) p += Width(t, i);
            return p;
        }

        /// <summary>The native position of 0-based position p of the CrLf text (inside a CrLf: before the LF).</summary>
        static int ToNative(string t, int p)
        {
            int n = 0, c = 0;
            while (n < t.Length && c + Width(t, n) <= p) c += Width(t, n++);
            return n;
        }

        public static Primitive GetText(Primitive textBox)
        {
            return Ui.Get(() => (Primitive)Tb(textBox).Text.Replace("\r\n", "\n").Replace("\n", "\r\n"));
        }

        public static void SetText(Primitive textBox, Primitive text) { Ui.Do(() => Tb(textBox).Text = text.ToString().Replace("\r\n", "\n")); }

        public static Primitive GetCaretIndex(Primitive textBox)
        {
            return Ui.Get(() => { var t = Tb(textBox); return (Primitive)(ToProgram(t.Text, t.SelectionStart) + 1); });
        }

        public static void SetCaretIndex(Primitive textBox, Primitive index) { Select(textBox, index, 0); }

        /// <summary>Selects characters start..start+length-1 of the CrLf text, and scrolls to them.</summary>
        public static void Select(Primitive textBox, Primitive start, Primitive length)
        {
            int s = System.Math.Max(0, (int)start.Number - 1), l = System.Math.Max(0, (int)length.Number);
            Ui.Do(() =>
            {
                var t = Tb(textBox);
                string text = t.Text;
                int n = ToNative(text, s);
                t.Select(n, ToNative(text, s + l) - n);
                t.ScrollToCaret();
            });
        }

        /// <summary>Underlines the font of any control.</summary>
        public static void SetUnderlined(Primitive control, Primitive underlined) { Control.SetStyle(control, FontStyle.Underline, underlined); }

        /// <summary>The line that holds the caret, without its line break.</summary>
        public static Primitive GetCurrentLine(Primitive textBox)
        {
            return Ui.Get(() =>
            {
                var t = Tb(textBox);
                string text = t.Text;
                int p = System.Math.Min(t.SelectionStart, text.Length);
                int start = p == 0 ? 0 : text.LastIndexOf('\n', p - 1) + 1, end = text.IndexOf('\n', p);
                string line = text.Substring(start, (end < 0 ? text.Length : end) - start);
                return (Primitive)(line.EndsWith("\r") ? line.Substring(0, line.Length - 1) : line);
            });
        }

        public static event SmallVisualBasicCallback OnTextChanged
        {
            add { string name = Control.Handled; Ui.Do(() => Forms.Ctl(name).TextChanged += (s, e) => value()); }
            remove { }
        }
    }

    /// <summary>
    /// A text box that replaces its selection itself, by setting its whole text: Mono's replacement throws
    /// IndexOutOfRangeException in a right-to-left box whose selection ends on an empty line, or when a line
    /// break is pasted over a selection, and leaves the lines moved by a paste unpainted. It copies text under
    /// Text alone (Mono gives it to other programs as UTF-8 too): Mono reads another program's text under every
    /// format it has copied to, and throws deserializing it under the others. It keeps its selection when focused,
    /// collapses it before any text is set, and selects all on Ctrl+A itself.
    /// </summary>
    internal sealed class EditBox : WF.TextBox
    {
        bool quiet;

        /// <summary>Replaces the selection with text, the caret after it; raises TextChanged once if raise.</summary>
        void Replace(string text, bool raise)
        {
            text = text.Replace("\r\n", "\n");
            int start = SelectionStart, end = start + base.SelectedText.Length; // Mono miscounts SelectionLength across lines
            string all = Text;
            quiet = true;
            try { Text = all.Substring(0, start) + text + all.Substring(end); }
            finally { quiet = false; }
            Select(start + text.Length, 0);
            ScrollToCaret();
            Modified = true;
            if (raise) OnTextChanged(EventArgs.Empty);
        }

        /// <summary>Mono's paste and the context menu's Delete set it.</summary>
        public override string SelectedText
        {
            get { return base.SelectedText; }
            set { Replace(value ?? "", true); }
        }

        protected override void OnTextChanged(EventArgs e) { if (!quiet) base.OnTextChanged(e); }

        /// <summary>Collapses the selection first: Mono's would still mark the old lines, and its scrolling reads them.</summary>
        public override string Text
        {
            get { return base.Text; }
            set { Select(0, 0); base.Text = value; }
        }

        /// <summary>Keeps the selection: Mono's selects all on the first focus after the text is set.</summary>
        protected override void OnGotFocus(EventArgs e)
        {
            int start = SelectionStart, length = base.SelectedText.Length; // Mono miscounts SelectionLength across lines
            base.OnGotFocus(e);
            Select(start, length);
        }

        protected override void WndProc(ref WF.Message m)
        {
            const int KeyDown = 0x100, Char = 0x102;
            if (!ReadOnly && (m.Msg == KeyDown || m.Msg == Char) && Edit(m.Msg == KeyDown, m.WParam.ToInt32())) return;
            base.WndProc(ref m);
        }

        /// <summary>
        /// Does the key's edit where Mono's would use the clipboard, replace the selection or select all, and gives true; else
        /// empties the selection (without TextChanged) before a typed character or Enter, and leaves the key to Mono.
        /// </summary>
        bool Edit(bool keyDown, int code)
        {
            bool ctrl = (ModifierKeys & WF.Keys.Control) != 0, shift = (ModifierKeys & WF.Keys.Shift) != 0;
            bool selected = base.SelectedText.Length > 0;
            var key = (WF.Keys)code;
            if (!keyDown)
            {
                if (selected && (code == 8 || code == 127)) { Replace("", true); return true; }
                if (selected && (code >= 32 || code == 13)) Replace("", false);
                return false;
            }
            bool cut = ctrl && key == WF.Keys.X || shift && key == WF.Keys.Delete;
            if (cut || ctrl && (key == WF.Keys.C || key == WF.Keys.Insert))
            {
                if (selected) WF.Clipboard.SetDataObject(new ClipText(base.SelectedText));
                if (selected && cut) Replace("", true);
                return true;
            }
            if (ctrl && key == WF.Keys.A) Select(0, Text.Length); // Mono's leaves SelectedText empty when the text ends with a line break
            else if (ctrl && key == WF.Keys.V || shift && key == WF.Keys.Insert)
            {
                string text = WF.Clipboard.GetText();
                if (text.Length > 0) Replace(text, true);
            }
            else if (selected && key == WF.Keys.Delete) Replace("", true);
            else return false;
            return true;
        }

        sealed class ClipText : WF.DataObject
        {
            internal ClipText(string text) : base(WF.DataFormats.Text, text) { }
            public override string[] GetFormats() { return new[] { WF.DataFormats.Text }; }
        }
    }

    public static class Label
    {
        static RunsLabel Lbl(Primitive label) { return (RunsLabel)Forms.Ctl(label); }

        /// <summary>Shows plain text, dropping the coloured runs.</summary>
        public static void SetText(Primitive label, Primitive text) { Ui.Do(() => Lbl(label).Text = text.ToString()); }

        /// <summary>Adds a run of text in the colour ("" = the label's fore colour).</summary>
        public static void AppendText(Primitive label, Primitive text, Primitive color)
        {
            Color c;
            Color? runColor = Colors.TryParse(color.ToString(), out c) ? c : (Color?)null;
            Ui.Do(() => Lbl(label).Append(text.ToString(), runColor));
        }
    }

    /// <summary>
    /// A label that paints coloured runs of text itself (Mono's RichTextBox can't show them): lines split at LF
    /// (CR ignored), each line's runs laid from the right edge when RightToLeft is Yes, else from the left.
    /// With no runs it is a plain label. Its Text is all it shows.
    /// </summary>
    internal sealed class RunsLabel : WF.Label
    {
        readonly List<KeyValuePair<string, Color?>> runs = new List<KeyValuePair<string, Color?>>();
        readonly StringBuilder all = new StringBuilder();

        public override string Text
        {
            get { return runs.Count == 0 ? base.Text : all.ToString(); }
            set { runs.Clear(); all.Clear(); base.Text = value; Invalidate(); }
        }

        /// <summary>Adds a run after what is shown (the plain text becomes the first run).</summary>
        internal void Append(string text, Color? color)
        {
            if (runs.Count == 0 && base.Text.Length > 0)
            {
                runs.Add(new KeyValuePair<string, Color?>(base.Text, null));
                all.Append(base.Text);
            }
            runs.Add(new KeyValuePair<string, Color?>(text, color));
            all.Append(text);
            Invalidate();
        }

        const WF.TextFormatFlags Flags = WF.TextFormatFlags.NoPadding | WF.TextFormatFlags.NoPrefix | WF.TextFormatFlags.SingleLine;

        int Measure(Graphics g, string text) { return WF.TextRenderer.MeasureText(g, text, Font, new Size(int.MaxValue, int.MaxValue), Flags).Width; }

        protected override void OnPaint(WF.PaintEventArgs e)
        {
            if (runs.Count == 0) { base.OnPaint(e); return; }
            bool rtl = RightToLeft == WF.RightToLeft.Yes;
            int left = Padding.Left, right = ClientSize.Width - Padding.Right;
            int x = rtl ? right : left, y = Padding.Top;
            int space = Measure(e.Graphics, "x x") - Measure(e.Graphics, "xx");
            foreach (var run in runs)
            {
                string[] pieces = run.Key.Replace("\r", "").Split('\n');
                for (int i = 0; i < pieces.Length; i++)
                {
                    if (i > 0) { y += Font.Height; x = rtl ? right : left; }
                    if (y > ClientSize.Height) return;
                    // spaces at the ends are laid out here: drawn text keeps none (bidi would move them)
                    string p = pieces[i], core = p.Trim(' ');
                    int lead = (p.Length - p.TrimStart(' ').Length) * space, trail = core.Length == 0 ? 0 : (p.Length - p.TrimEnd(' ').Length) * space;
                    int w = core.Length == 0 ? 0 : Measure(e.Graphics, core);
                    x += rtl ? -lead - w : lead;
                    if (w > 0) WF.TextRenderer.DrawText(e.Graphics, core, Font, new Point(x, y), run.Value ?? ForeColor, Flags);
                    x += rtl ? -trail : w + trail;
                }
            }
        }
    }

    public static class ComboBox
    {
        static WF.ComboBox Cmb(Primitive combo) { return (WF.ComboBox)Forms.Ctl(combo); }

        /// <summary>The 0-based index of the item whose text is exactly text, or -1.</summary>
        static int IndexOf(WF.ComboBox b, string text)
        {
            for (int i = 0; i < b.Items.Count; i++)
                if (b.Items[i].ToString() == text) return i;
            return -1;
        }

        /// <summary>Adds the item, or each value of an array in order.</summary>
        public static void AddItem(Primitive combo, Primitive item)
        {
            Ui.Do(() =>
            {
                var b = Cmb(combo);
                if (item.IsArray) foreach (var v in item.Items.Values) b.Items.Add(v.ToString());
                else b.Items.Add(item.ToString());
            });
        }

        public static Primitive GetText(Primitive combo) { return Ui.Get(() => (Primitive)Cmb(combo).Text); }

        /// <summary>Sets the text, selecting the item that has exactly that text (none if no item has).</summary>
        public static void SetText(Primitive combo, Primitive text)
        {
            string s = text.ToString();
            Ui.Do(() =>
            {
                var b = Cmb(combo);
                int i = IndexOf(b, s);
                if (b.SelectedIndex != i) b.SelectedIndex = i;
                if (b.DropDownStyle != WF.ComboBoxStyle.DropDownList) b.Text = s;
            });
        }

        public static Primitive GetSelectedItem(Primitive combo)
        {
            return Ui.Get(() => { var b = Cmb(combo); return (Primitive)(b.SelectedIndex < 0 ? "" : b.Items[b.SelectedIndex].ToString()); });
        }

        /// <summary>The 1-based index of the item whose text is the combo's text exactly; 0 if none is.</summary>
        public static Primitive GetSelectedIndex(Primitive combo) { return Ui.Get(() => { var b = Cmb(combo); return (Primitive)(IndexOf(b, b.Text) + 1); }); }

        public static event SmallVisualBasicCallback OnSelection
        {
            add { string name = Control.Handled; Ui.Do(() => Cmb(name).SelectedIndexChanged += (s, e) => value()); }
            remove { }
        }
    }

    public static class CheckBox
    {
        static WF.CheckBox Chk(Primitive check) { return (WF.CheckBox)Forms.Ctl(check); }

        public static Primitive GetChecked(Primitive check) { return Ui.Get(() => (Primitive)Chk(check).Checked); }
        public static void SetChecked(Primitive check, Primitive value) { Ui.Do(() => Chk(check).Checked = Primitive.ConvertToBoolean(value)); }

        public static event SmallVisualBasicCallback OnCheck
        {
            add { string name = Control.Handled; Ui.Do(() => Chk(name).CheckedChanged += (s, e) => value()); }
            remove { }
        }
    }
}
