// Stands in for Small Visual Basic's library (forms on Windows Forms), see README.md: loading forms, dialogs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml;
using Microsoft.SmallVisualBasic.Library;
using Microsoft.SmallVisualBasic.Library.Internal;
using WF = System.Windows.Forms;

namespace Microsoft.SmallVisualBasic.WinForms
{
    /// <summary>A form of ours, with what the program keeps for it.</summary>
    internal sealed class SvbForm : WF.Form
    {
        internal Primitive Args;
        internal string Result = "";
        internal WF.ErrorProvider Errors;
        internal readonly HashSet<WF.Control> WithError = new HashSet<WF.Control>();

        /// <summary>Ends the message loop if no form of ours is left open (ShowDialog checks once its loop is over).</summary>
        protected override void OnFormClosed(WF.FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (Forms.Dialogs == 0) Forms.EndIfNoneOpen(this);
        }
    }

    /// <summary>
    /// Loads forms from .xaml files. The XAML read (plain XML, namespaces ignored; names are x:Name or Name):
    ///   Window: Title, Width, Height (client size), FlowDirection="RightToLeft" (RightToLeft.Yes, positions not
    ///     mirrored).
    ///   Any element inside, at any depth (Canvas, Grid... are only walked through):
    ///     Label (Content), TextBox (Text, AcceptsReturn="True": multiline, scroll bars, no wrap, accepts tab),
    ///     CheckBox (Content), ComboBox (IsEditable="True": DropDown, else DropDownList), Button (Content),
    ///     each placed by Canvas.Left, Canvas.Top, Width, Height, with an optional Background; later elements
    ///     are drawn over earlier ones, as in WPF.
    ///     Menu: a MenuStrip docked at the top, holding MenuItem (Header; InputGestureText such as "F5": its
    ///     shortcut key), nested.
    /// </summary>
    public static class Forms
    {
        /// <summary>"form" and "form.control" (lower case) to a Form, Control or ToolStripMenuItem; used on the UI thread.</summary>
        internal static readonly Dictionary<string, object> Objects = new Dictionary<string, object>();
        internal static readonly List<SvbForm> Loaded = new List<SvbForm>();
        static string openingDialog;
        internal static int Dialogs;

        /// <summary>Ends the message loop (Mono can't while a modal loop runs) if no form but closing is open.</summary>
        internal static void EndIfNoneOpen(SvbForm closing)
        {
            foreach (var f in Loaded)
                if (f != closing && !f.IsDisposed && f.Visible) return;
            Ui.End();
        }

        public static Primitive TimerParentForm { get; set; }

        internal static object Find(Primitive name)
        {
            object o;
            if (Objects.TryGetValue(name.ToString().ToLowerInvariant(), out o)) return o;
            throw new ArgumentException("No form or control named '" + name.ToString() + "'.");
        }

        internal static WF.Control Ctl(Primitive name)
        {
            var c = Find(name) as WF.Control;
            if (c == null) throw new ArgumentException("'" + name.ToString() + "' is not a control.");
            return c;
        }

        internal static SvbForm Frm(Primitive name)
        {
            var f = Find(name) as SvbForm;
            if (f == null) throw new ArgumentException("'" + name.ToString() + "' is not a form.");
            return f;
        }

        internal static bool IsOpeningAsDialog(SvbForm f) { return f.Name == openingDialog; }

        public static Primitive LoadForm(Primitive name, Primitive xamlPath)
        {
            string formName = name.ToString().ToLowerInvariant();
            string path = xamlPath.ToString().Replace('\\', Path.DirectorySeparatorChar);
            return Ui.Get(() =>
            {
                var doc = new XmlDocument();
                doc.Load(path);
                var w = doc.DocumentElement;
                var f = new SvbForm { Name = formName, Text = Attr(w, "Title") ?? "", AutoScaleMode = WF.AutoScaleMode.None,
                    StartPosition = WF.FormStartPosition.CenterScreen };
                if (Attr(w, "FlowDirection") == "RightToLeft") f.RightToLeft = WF.RightToLeft.Yes;
                // Width and Height size the client area, unlike WPF, where a Window's Width and
                // Height include its border and title bar.
                f.ClientSize = new Size((int)Num(w, "Width", 640), (int)Num(w, "Height", 480));
                f.SuspendLayout();
                AddChildren(f, f, w, formName);
                f.ResumeLayout();
                Loaded.RemoveAll(x => x.IsDisposed);
                Loaded.Add(f);
                Objects[formName] = f;
                return (Primitive)formName;
            });
        }

        /// <summary>
        /// Opens the form as a modal dialog: pushes args on the stack "_form_argsArr", runs the program's
        /// _SmallVisualBasic_form.Initialize() (its Form.Show doesn't show it) and gives back what
        /// Form.SetDialogResult set ("" if nothing).
        /// </summary>
        public static Primitive ShowDialog(Primitive formName, Primitive args)
        {
            string name = formName.ToString().ToLowerInvariant();
            return Ui.Get(() =>
            {
                Stack.PushValue("_" + name + "_argsArr", args);
                Type type = null;
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                    if ((type = asm.GetType("_SmallVisualBasic_" + name, false, true)) != null) break;
                if (type == null) throw new ArgumentException("No form class _SmallVisualBasic_" + name + ".");
                string outer = openingDialog;
                openingDialog = name;
                try { type.GetMethod("Initialize", BindingFlags.Public | BindingFlags.Static).Invoke(null, null); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                finally { openingDialog = outer; }
                var f = Frm(name);
                SvbForm owner = null;
                foreach (var o in Loaded)
                    if (o != f && !o.IsDisposed && o.Visible && (owner == null || o == WF.Form.ActiveForm)) owner = o;
                f.StartPosition = owner != null ? WF.FormStartPosition.CenterParent : WF.FormStartPosition.CenterScreen;
                Dialogs++;
                try { f.ShowDialog(owner); }
                finally { Dialogs--; }
                string result = f.Result;
                f.Dispose();
                if (Dialogs == 0) EndIfNoneOpen(null);
                return (Primitive)result;
            });
        }

        static string Attr(XmlElement e, string localName)
        {
            foreach (XmlAttribute a in e.Attributes)
                if (a.LocalName == localName) return a.Value;
            return null;
        }

        static bool Is(XmlElement e, string localName) { return string.Equals(Attr(e, localName), "True", StringComparison.OrdinalIgnoreCase); }

        static double Num(XmlElement e, string localName, double otherwise)
        {
            double d;
            return double.TryParse(Attr(e, localName), System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out d) && !double.IsNaN(d) ? d : otherwise;
        }

        static void AddChildren(SvbForm f, WF.Control parent, XmlElement e, string formName)
        {
            foreach (XmlNode node in e.ChildNodes)
            {
                var x = node as XmlElement;
                if (x == null) continue;
                WF.Control c;
                string content = Attr(x, "Content") ?? "";
                switch (x.LocalName)
                {
                    case "Label": // Mono doesn't mirror a label's alignment
                        c = new RunsLabel { Text = content, UseMnemonic = false,
                            TextAlign = f.RightToLeft == WF.RightToLeft.Yes ? ContentAlignment.TopRight : ContentAlignment.TopLeft };
                        break;
                    case "CheckBox": c = new WF.CheckBox { Text = content, UseMnemonic = false }; break;
                    case "ComboBox":
                        c = new WF.ComboBox { DropDownStyle = Is(x, "IsEditable") ? WF.ComboBoxStyle.DropDown : WF.ComboBoxStyle.DropDownList };
                        break;
                    case "TextBox":
                        var t = new EditBox { Text = (Attr(x, "Text") ?? "").Replace("\r\n", "\n") };
                        if (Is(x, "AcceptsReturn"))
                        {
                            t.Multiline = t.AcceptsReturn = t.AcceptsTab = true;
                            t.ScrollBars = WF.ScrollBars.Both;
                            t.WordWrap = false;
                        }
                        c = t;
                        break;
                    case "Button": c = new WF.Button { Text = content, UseMnemonic = false }; break;
                    case "Menu":
                        var m = new WF.MenuStrip { Dock = WF.DockStyle.Top };
                        AddMenuItems(m.Items, x, formName);
                        if (f.RightToLeft == WF.RightToLeft.Yes) // Mono lays a menu bar from the left: right-aligned items go from the right
                            foreach (WF.ToolStripItem i in m.Items) i.Alignment = WF.ToolStripItemAlignment.Right;
                        f.MainMenuStrip = m;
                        c = m;
                        break;
                    default: AddChildren(f, parent, x, formName); continue;
                }
                if (!(c is WF.MenuStrip))
                {
                    // Canvas.Left counts from the left even when the form is right-to-left, unlike
                    // WPF, where FlowDirection="RightToLeft" makes it count from the right edge.
                    c.Location = new Point((int)Num(x, "Canvas.Left", 0), (int)Num(x, "Canvas.Top", 0));
                    c.Size = new Size((int)Num(x, "Width", c.Width), (int)Num(x, "Height", c.Height));
                }
                Color color;
                if (Colors.TryParse(Attr(x, "Background"), out color)) Control.SetBack(c, color);
                Register(formName, x, c);
                c.TabIndex = parent.Controls.Count;
                parent.Controls.Add(c);
                c.BringToFront();
            }
        }

        static void AddMenuItems(WF.ToolStripItemCollection items, XmlElement e, string formName)
        {
            foreach (XmlNode node in e.ChildNodes)
            {
                var x = node as XmlElement;
                if (x == null) continue;
                if (x.LocalName != "MenuItem") continue;
                var item = new WF.ToolStripMenuItem((Attr(x, "Header") ?? "").Replace("&", "&&"));
                string keys = Attr(x, "InputGestureText");
                if (!string.IsNullOrEmpty(keys)) item.ShortcutKeys = (WF.Keys)Enum.Parse(typeof(WF.Keys), keys, true);
                Register(formName, x, item);
                items.Add(item);
                AddMenuItems(item.DropDownItems, x, formName);
            }
        }

        static void Register(string formName, XmlElement x, object o)
        {
            string name = Attr(x, "Name");
            if (string.IsNullOrEmpty(name)) return;
            name = name.ToLowerInvariant();
            var c = o as WF.Control;
            if (c != null) c.Name = name; else ((WF.ToolStripItem)o).Name = name;
            Objects[formName + "." + name] = o;
        }
    }

    public static class Form
    {
        /// <summary>Shows the form, unless it is being opened as a dialog (Forms.ShowDialog shows it then).</summary>
        public static void Show(Primitive form)
        {
            Ui.Do(() =>
            {
                var f = Forms.Frm(form);
                if (!Forms.IsOpeningAsDialog(f)) f.Show();
            });
        }

        public static void Close(Primitive form) { Ui.Do(() => Forms.Frm(form).Close()); }

        /// <summary>Sets the window icon from a .ico file, relative to Program.Directory unless rooted.</summary>
        public static void SetIcon(Primitive form, Primitive fileName)
        {
            string path = fileName.ToString().Replace('\\', Path.DirectorySeparatorChar);
            if (!Path.IsPathRooted(path)) path = Path.Combine(Program.Directory.ToString(), path);
            Ui.Do(() => Forms.Frm(form).Icon = new Icon(path));
        }

        public static void SetArgsArr(Primitive form, Primitive args) { Ui.Do(() => Forms.Frm(form).Args = args); }

        public static void SetDialogResult(Primitive form, Primitive result) { Ui.Do(() => Forms.Frm(form).Result = result.ToString()); }

        /// <summary>"False" while a control of the form shows an error set with Control.SetError.</summary>
        public static Primitive Validate(Primitive form) { return Ui.Get(() => (Primitive)(Forms.Frm(form).WithError.Count == 0)); }
    }

    public static class DialogResults
    {
        public static Primitive OK { get { return "OK"; } }
    }
}
