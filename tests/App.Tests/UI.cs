using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using Common.Dialog;
using MySql.Data.MySqlClient;
using Xunit;

using App.Forms;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
    /// <summary>Runs the program's forms on a UI thread of their own and answers its modal dialogs.</summary>
    public static class UI
    {
        public const string Database = "PasswordManagerTest";
        public const string Master = "master-1";

        /// <summary>Messages of the dialogs answered so far.</summary>
        public static List<string> Messages = new List<string>();

        /// <summary>Work for the one UI thread: Mono's Windows Forms hangs when a second thread makes forms.</summary>
        private static readonly BlockingCollection<Action> s_work = new BlockingCollection<Action>();

        static UI()
        {
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            Thread thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action work in s_work.GetConsumingEnumerable()) work();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            Exception error = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                s_work.Add(() =>
                {
                    try { body(); } catch (Exception ex) { error = ex; }
                    done.Set();
                });
                done.WaitOne();
            }
            if (error != null) throw new Exception("UI thread", error);
        }

        /// <summary>Answers each modal dialog (not the progress dialogs) as it opens, in order.</summary>
        public static System.Windows.Forms.Timer Answer(params Action<Form>[] answers)
        {
            Messages.Clear();
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            HashSet<Form> answered = new HashSet<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !(f is ProgressDialog) && !answered.Contains(f));
                if (form == null || queue.Count == 0) return;
                answered.Add(form);
                Messages.Add((form as BaseDialog)?.Message);
                queue.Dequeue()(form);
            };
            timer.Start();
            return timer;
        }

        public static Action<Form> OK(string password = null)
        {
            return form =>
            {
                if (password != null) Find<TextBox>(form, "PasswordTxt").Text = password;
                form.DialogResult = DialogResult.OK;
            };
        }

        public static readonly Action<Form> Cancel = form => form.DialogResult = DialogResult.Cancel;

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>A field of the program's classes, found by name whatever its access.</summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null) return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>Calls a method of the program's classes by name whatever its access, as an event of the form would.</summary>
        public static void Invoke(object owner, string name, EventArgs e)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly, null, new[] { e.GetType() }, null);
                if (method == null) continue;
                method.Invoke(owner, new object[] { e });
                Application.DoEvents();
                return;
            }
            throw new MissingMethodException(name);
        }

        /// <summary>A click as the user makes it (a check box toggles).</summary>
        public static void Click(Control control)
        {
            Invoke(control, "OnClick", EventArgs.Empty);
        }

        public static void Wait(int milliseconds)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(milliseconds); DateTime.Now < end; Thread.Sleep(20)) Application.DoEvents();
        }

        /// <summary>Does the action with its dialogs answered in order.</summary>
        public static void Do(Action action, params Action<Form>[] answers)
        {
            using (Answer(answers)) action();
            Application.DoEvents();
        }

        /// <summary>Answers the item dialog with a title and rows of (name, type, value).</summary>
        public static Action<Form> Item(string title, params string[] cells)
        {
            return form =>
            {
                Find<TextBox>(form, "TitleTxt").Text = title;
                DataGridView grid = Find<DataGridView>(form, "DetailList");
                for (int i = 0; i < cells.Length; i += 3) grid.Rows.Add(cells[i], cells[i + 1], cells[i + 2]);
                form.DialogResult = DialogResult.OK;
            };
        }

        public static MainForm Start()
        {
            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>Fills the lock panel with the test database and the master password, then unlocks.</summary>
        public static void Unlock(MainForm form, string master, params Action<Form>[] answers)
        {
            Find<TextBox>(form, "ServerTxt").Text = "localhost";
            Find<TextBox>(form, "DatabaseTxt").Text = Database;
            Find<TextBox>(form, "UserTxt").Text = "vault";
            Find<TextBox>(form, "DBPasswordTxt").Text = "vault";
            Find<TextBox>(form, "PasswordTxt").Text = master;
            using (Answer(answers))
            {
                Find<Button>(form, "UnlockBtn").PerformClick();
            }
            Application.DoEvents();
        }

        /// <summary>A new vault: the test database dropped, then the first unlock on the program.</summary>
        public static MainForm StartNewVault()
        {
            Execute("DROP DATABASE IF EXISTS " + Database);
            MainForm form = Start();
            Unlock(form, "", OK(), OK(Master), OK(Master), OK());
            return form;
        }

        public static object Execute(string sql)
        {
            using (MySqlConnection connection = new MySqlConnection("server=localhost;user id=vault;password=vault"))
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        public static bool Shown(MainForm form, string panel)
        {
            return form.Controls.Find(panel, false).Single().Visible;
        }
    }
}
