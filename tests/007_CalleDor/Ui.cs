extern alias Limit;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.CalleDorLimit
{
    // Shared by the tests: private members by reflection, and modal dialogs answered by a timer.
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

        public static object Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, Any).Invoke(o, args);

        /// <summary>Runs the action; every form this thread opens meanwhile is closed with the answer. Returns their types.</summary>
        public static List<Type> Answering(DialogResult answer, Action action)
        {
            var seen = new List<Type>();
            var before = new ArrayList(Application.OpenForms);
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in new ArrayList(Application.OpenForms))
                    if ((!before.Contains(f) || f.Modal) && f.Visible && !f.InvokeRequired) { seen.Add(f.GetType()); f.DialogResult = answer; f.Close(); }
            };
            timer.Start();
            try { action(); } finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        /// <summary>The advisor control in a shown window, as the host gives it.</summary>
        public static Limit::CalleDor._.Mainf_Limit ShownAdvisor()
        {
            var advisor = new Limit::CalleDor._.Mainf_Limit { Dock = DockStyle.Fill };
            var host = new Form { Width = 1280, Height = 760 };
            host.Controls.Add(advisor);
            host.Show();
            return advisor;
        }
    }
}
