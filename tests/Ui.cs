using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ecmTests
{
    /// <summary>Drives the program's forms as a user would, and answers their message boxes.</summary>
    public static class Ui
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>Creates a form through its (possibly private) constructor.</summary>
        public static T New<T>(params object[] args)
        {
            return (T)Activator.CreateInstance(typeof(T), Any, null, args, null);
        }

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Any).GetValue(target);
        }

        /// <summary>Each row of the list as its cells' texts joined by "|".</summary>
        public static string[] Rows(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        public static object Call(object target, string name, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            try
            {
                return type.GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length)
                           .Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        public static void Click(object form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        /// <summary>Runs the action while tick runs every 50 ms, also inside the dialogs the action shows.</summary>
        public static void Ticking(Action tick, Action action)
        {
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) => tick();
                timer.Start();
                action();
            }
        }

        /// <summary>If the form is a message box, adds its text, answers it and returns true.</summary>
        public static bool AnswerBox(Form form, DialogResult answer, List<string> texts)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", Any);
            if (text == null)
                return false;
            texts.Add((string)text.GetValue(form));
            form.DialogResult = answer;
            form.Close();
            return true;
        }

        /// <summary>Runs the action, answers each message box or other dialog it shows, and returns their texts.</summary>
        public static List<string> Answering(DialogResult answer, Action action)
        {
            List<string> texts = new List<string>();
            Ticking(() =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    if (!AnswerBox(f, answer, texts))
                    {
                        texts.Add(f.Text + ": " + string.Join(" ", f.Controls.OfType<Label>().Select(l => l.Text)));
                        f.DialogResult = answer;
                        f.Close();
                    }
                }
            }, action);
            return texts;
        }

        /// <summary>Runs the action and drives the first modal dialog T it shows (drive closes it).</summary>
        public static void Driving<T>(Action<T> drive, Action action) where T : Form
        {
            Exception failed = null;
            bool driven = false;
            Ticking(() =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Modal);
                if (driven || dialog == null)
                    return;
                driven = true;
                try
                {
                    drive(dialog);
                }
                catch (Exception ex)
                {
                    failed = ex;
                    dialog.Close();
                }
            }, action);
            if (failed != null)
                throw failed;
        }

        public static List<string> Messages(Action action)
        {
            return Answering(DialogResult.OK, action);
        }
    }
}
