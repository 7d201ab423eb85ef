using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests.ElbeNex
{
    // The plug-in's controls share static instances (Mainf, UCStep1, StatsPanel): its tests run one at a time.
    [CollectionDefinition("ElbeNex", DisableParallelization = true)]
    public class ElbeNexCollection { }

    static class Ui
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        internal static T Get<T>(object owner, string name)
        {
            Type type = owner as Type ?? owner.GetType();
            object target = owner is Type ? null : owner;
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, All);
                if (field != null) return (T)field.GetValue(target);
                PropertyInfo property = type.GetProperty(name, All);
                if (property != null) return (T)property.GetValue(target);
            }
            throw new MissingMemberException(name);
        }

        internal static object Call(object owner, string name, params object[] args)
        {
            try { return owner.GetType().GetMethod(name, All).Invoke(owner, args); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        /// <summary>Shows the control in a form, as the host docks it.</summary>
        internal static Form Host(Control control)
        {
            Form form = new Form { Width = 980, Height = 780 };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>Answers the next modal dialog of type T (a message box when T is Form) with the given result.</summary>
        internal static Timer Answer<T>(DialogResult result) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is T && form.Modal)
                    {
                        timer.Stop();
                        form.DialogResult = result;
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }
    }
}
