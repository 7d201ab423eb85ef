using System;
using System.IO;
using System.Reflection;

namespace Tests.CalleDor5
{
    static class Priv
    {
        const BindingFlags F = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        public static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, F).GetValue(o);
        public static void Set(object o, string name, object value) => o.GetType().GetField(name, F).SetValue(o, value);
        public static object Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, F).Invoke(o, args);
        public static object CallStatic(Type t, string name, params object[] args) => t.GetMethod(name, F).Invoke(null, args);

        /// <summary>Answers each modal dialog of type T that opens, with the given result; returns how many it answered.</summary>
        public static System.Func<int> Answer<T>(System.Windows.Forms.DialogResult result, string typeName = null) where T : System.Windows.Forms.Form
        {
            int count = 0;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms)
                    if (f is T && f.Visible && f.Modal && (typeName == null || f.GetType().Name == typeName)) { count++; f.DialogResult = result; return; }
            };
            timer.Start();
            return () => { timer.Stop(); return count; };
        }

        public static string TempDir()
        {
            string d = Path.Combine(Path.GetTempPath(), "calledor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }
    }
}
