/*
 * Translates the text of WinForms controls, menus, grid and list column headers, and single
 * strings, using a per-language caption table read from an embedded JSON resource. Every non-empty
 * caption also passes through Edition.Brand. EnsureLoaded picks the table for the current UI
 * language, and IsActive, Apply and Tr each call it before any lookup. Apply walks a control tree,
 * hooks ControlAdded so children added later are translated too, and for a form with a handle
 * queues one more walk on its message loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Dalritor
{
    public static class Localizer
    {
        /// <summary>
        /// Guards loading so that only one thread rebuilds map for a given language.
        /// </summary>
        private static readonly object Gate = new object();
        private static Dictionary<string, string> map;
        /// <summary>
        /// loaded and loadedCulture together record which language map belongs to, so a change of
        /// UI language forces a rebuild.
        /// </summary>
        private static bool loaded;
        private static string loadedCulture;

        /// <summary>
        /// Because this is true, walks run even when no caption table is loaded, so branding still
        /// applies in English.
        /// </summary>
        private static readonly bool NeedsBrandPass = true;

        /// <summary>
        /// True only when the current language has a loaded, non-empty table, so English always
        /// reports false.
        /// </summary>
        public static bool IsActive { get { EnsureLoaded(); return map != null && map.Count > 0; } }

        private static string CurrentLang
        {
            // A null UI culture falls back to the invariant culture, whose two-letter code is not
            // "en", so it is looked up like any other language.
            get { return (CultureInfo.CurrentUICulture ?? CultureInfo.InvariantCulture).TwoLetterISOLanguageName; }
        }

        private static void EnsureLoaded()
        {
            string cul = CurrentLang;
            if (loaded && loadedCulture == cul) return;
            lock (Gate)
            {
                // The check is repeated inside the lock so that a thread that waited does not
                // reload what another thread just loaded.
                if (loaded && loadedCulture == cul) return;
                loadedCulture = cul;
                // The language is marked loaded before loading starts, so a missing resource or a
                // failed parse is not retried until the UI language changes.
                loaded = true;
                map = null;
                // English uses the source captions as they are, so no table is loaded.
                if (string.IsNullOrEmpty(cul) || cul == "en") return;
                try { map = LoadEmbeddedMap(cul); }
                catch { map = null; }
            }
        }

        private static Dictionary<string, string> LoadEmbeddedMap(string lang)
        {
            Assembly asm = typeof(Localizer).Assembly;
            string suffix = "Captions." + lang + ".json";
            string resource = null;
            foreach (string name in asm.GetManifestResourceNames())
            {
                // Matching on the suffix ignores the resource namespace prefix; for "de", the
                // first name ending in "Captions.de.json", in any letter case, is used.
                if (name.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
                {
                    resource = name;
                    break;
                }
            }
            if (resource == null) return null;

            using (Stream s = asm.GetManifestResourceStream(resource))
            {
                if (s == null) return null;
                using (StreamReader r = new StreamReader(s, Encoding.UTF8))
                {
                    Dictionary<string, string> d =
                        JsonConvert.DeserializeObject<Dictionary<string, string>>(r.ReadToEnd());
                    if (d == null) return null;
                    // Entries with an empty key or value are dropped, and lookups are ordinal, so
                    // a caption must match its key exactly, including case and spacing.
                    Dictionary<string, string> m = new Dictionary<string, string>(d.Count, StringComparer.Ordinal);
                    foreach (KeyValuePair<string, string> kv in d)
                        if (!string.IsNullOrEmpty(kv.Key) && !string.IsNullOrEmpty(kv.Value))
                            m[kv.Key] = kv.Value;
                    return m;
                }
            }
        }

        private static string TrCaption(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            string v;
            // Text without a table entry is left as it is but still goes through Edition.Brand.
            if (map != null && map.TryGetValue(text, out v)) text = v;
            return Edition.Brand(text);
        }

        public static void Apply(Control root)
        {
            if (root == null) return;
            EnsureLoaded();
            // With NeedsBrandPass true, this return is never taken.
            if ((map == null || map.Count == 0) && !NeedsBrandPass) return;
            try { WalkControls(root); } catch { }

            try
            {
                // Only forms whose handle exists get the queued second walk, and each form gets it
                // once; the set entry is removed when the form is disposed.
                if (root.IsHandleCreated && root is Form && deferred.Add(root))
                {
                    root.Disposed += (s, e) => deferred.Remove(root);
                    // BeginInvoke runs the walk after the messages already queued on the form's
                    // thread, which catches controls added or text set later in form setup.
                    root.BeginInvoke(new Action(() =>
                    {
                        try { WalkControls(root); } catch { }
                    }));
                }
            }
            catch { }
        }

        public static string Tr(string text)
        {
            EnsureLoaded();
            if (string.IsNullOrEmpty(text)) return text;
            return TrCaption(text);
        }

        private static void WalkControls(Control c)
        {
            // Only the first matching type branch applies to a control, and its children are still
            // visited below.
            if (c is LinkLabel) ((LinkLabel)c).Text = TrCaption(((LinkLabel)c).Text);
            else if (c is Label) ((Label)c).Text = TrCaption(((Label)c).Text);
            else if (c is CheckBox) ((CheckBox)c).Text = TrCaption(((CheckBox)c).Text);
            else if (c is RadioButton) ((RadioButton)c).Text = TrCaption(((RadioButton)c).Text);
            else if (c is Button) ((Button)c).Text = TrCaption(((Button)c).Text);
            else if (c is Dalritor.UI.SlButton) ((Dalritor.UI.SlButton)c).Text = TrCaption(((Dalritor.UI.SlButton)c).Text);
            else if (c is GroupBox) ((GroupBox)c).Text = TrCaption(((GroupBox)c).Text);
            else if (c is TabControl)
                foreach (TabPage tp in ((TabControl)c).TabPages) tp.Text = TrCaption(tp.Text);
            else if (c is DataGridView)
                foreach (DataGridViewColumn col in ((DataGridView)c).Columns) col.HeaderText = TrCaption(col.HeaderText);
            else if (c is ListView)
                foreach (ColumnHeader ch in ((ListView)c).Columns) ch.Text = TrCaption(ch.Text);
            else if (c is ToolStrip)
                LocalizeMenu(((ToolStrip)c).Items);

            // Context menus are handled for every control, whatever its type.
            if (c.ContextMenuStrip != null) LocalizeMenu(c.ContextMenuStrip.Items);

            // Removing the handler before adding it keeps exactly one handler when the same
            // control is walked again.
            c.ControlAdded -= OnControlAdded;
            c.ControlAdded += OnControlAdded;

            if (c.HasChildren)
                foreach (Control child in c.Controls) WalkControls(child);
        }

        /// <summary>
        /// Translates a newly added control and its whole subtree under the same rule Apply uses,
        /// and swallows errors so adding a control never fails because of translation.
        /// </summary>
        private static void OnControlAdded(object sender, ControlEventArgs e)
        {
            try
            {
                if ((map != null && map.Count > 0) || NeedsBrandPass)
                    if (e.Control != null) WalkControls(e.Control);
            }
            catch { }
        }

        private static void LocalizeMenu(ToolStripItemCollection items)
        {
            foreach (ToolStripItem it in items)
            {
                it.Text = TrCaption(it.Text);
                ToolStripDropDownItem d = it as ToolStripDropDownItem;
                // Recurses into submenus so that drop-down items are translated at every depth.
                if (d != null && d.HasDropDownItems) LocalizeMenu(d.DropDownItems);
            }
        }

        /// <summary>
        /// Forms that already have a deferred walk queued by Apply.
        /// </summary>
        private static readonly HashSet<Control> deferred = new HashSet<Control>();
    }
}
