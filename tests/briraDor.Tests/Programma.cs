using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace briraDor.Tests
{
    /// <summary>il frmMain reale, creato una volta come fa Program, e l'accesso ai suoi membri privati</summary>
    public static class Programma
    {
        /// <summary>
        /// one form for the whole run; the assembly turns off test parallelization, so this lazy
        /// field needs no lock
        /// </summary>
        static frmMain main;

        public static frmMain Main
        {
            get
            {
                if (main == null)
                {
                    // visual styles must be enabled before the first control exists, so before new
                    // frmMain()
                    Application.EnableVisualStyles();
                    // i dati del programma stanno accanto all'eseguibile: qui accanto all'host dei test
                    foreach (string dir in new[] { "XML", "XML_2008", "file_ext" })
                        foreach (string f in System.IO.Directory.GetFiles(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dir), "*", System.IO.SearchOption.AllDirectories))
                        {
                            // the trimmed BaseDirectory leaves the leading '/' on the rest:
                            // BaseDirectory "/b/", f "/b/XML/a.xml" gives StartupPath +
                            // "/XML/a.xml"
                            string dest = Application.StartupPath + f.Substring(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/').Length);
                            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(dest));
                            // overwrite, so a second run replaces the copies
                            System.IO.File.Copy(f, dest, true);
                        }
                    main = new frmMain();
                    frmMain.Progetto.Controlli.Relazioni_impostate_ask = false;
                }
                return main;
            }
        }

        /// <summary>
        /// esegue a rispondendo (timer sul thread del test) ai MessageBox con risposta e, se dialoghi, agli altri dialoghi
        /// modali con OK e il file nomeFile; pompa i messaggi finche' non ne sono comparsi attesi (al massimo 20 s).
        /// restituisce i testi dei MessageBox
        /// </summary>
        public static System.Collections.Generic.List<string> Messaggi(Action a, DialogResult risposta, int attesi = 0, bool dialoghi = false, string nomeFile = null)
        {
            var testi = new System.Collections.Generic.List<string>();
            var t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                // a copy, because answering a box closes it and changes OpenForms during the loop
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // compared by name: Mono's message box form is not reachable as a type from
                    // here
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        if (!f.Visible) continue;
                        // GetField returns null, and this line throws, if the private field is
                        // absent
                        testi.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                        f.DialogResult = risposta;
                    }
                    else if (dialoghi && f.Modal)
                    {
                        // the save dialog always gets nomeFile, null included; the open dialog
                        // gets only a non-null name
                        Get<SaveFileDialog>("saveFileDialog1").FileName = nomeFile;
                        if (nomeFile != null) Get<OpenFileDialog>("openFileDialog1").FileName = nomeFile;
                        // il dialogo file di Mono risponde OK solo dal suo pulsante, col nome scritto nella sua casella
                        var nome = f.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                        if (nome != null && nomeFile != null) { nome.Text = nomeFile; ((Button)f.AcceptButton).PerformClick(); }
                        else f.DialogResult = DialogResult.OK;
                    }
                }
            };
            // started before a(): a ShowDialog inside a() runs its own message loop, and the timer
            // still ticks there
            t.Start();
            // the finally below stops the timer even when a() throws, so no later dialog is
            // answered by a leftover timer
            try
            {
                a();
                // with attesi 0 this returns right after a(); at the deadline it returns what was
                // collected, without failing
                for (var fine = DateTime.Now.AddSeconds(20); testi.Count < attesi && DateTime.Now < fine; System.Threading.Thread.Sleep(20))
                    Application.DoEvents();
            }
            finally { t.Stop(); t.Dispose(); }
            return testi;
        }

        // visibilita' impostata sul controllo (Mono), anche con la finestra non mostrata
        public static bool Mostrato(Control c) => (bool)typeof(Control).GetField("is_visible", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(c);

        public static object Call(string nome, params object[] args)
        {
            // the first method with that name and argument count; overloads that differ only in
            // types are not told apart
            var m = typeof(frmMain).GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .First(x => x.Name == nome && x.GetParameters().Length == args.Length);
            // static methods need no form, instance ones create Main on first use; the inner
            // exception is rethrown so tests see the method's own exception type
            try { return m.Invoke(m.IsStatic ? null : Main, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public static T Get<T>(string nome)
        {
            var f = typeof(frmMain).GetField(nome, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return (T)f.GetValue(f.IsStatic ? null : Main);
        }

        public static void Set(string nome, object valore)
        {
            var f = typeof(frmMain).GetField(nome, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            f.SetValue(f.IsStatic ? null : Main, valore);
        }
    }
}
