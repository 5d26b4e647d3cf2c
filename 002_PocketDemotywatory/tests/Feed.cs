/*
 * Copies posters.txt to a temporary Data file, starts server.py under python3 on that file, and
 * makes it the process-wide web proxy. Tests then change the feed by editing Data through Reset
 * and Add, and read the expected titles through Titles. The static helpers pump messages, answer
 * modal forms from a timer, and reach private members by reflection. Dispose kills the server and
 * deletes the file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PocketDemotywatory.Tests
{
    /// <summary>
    /// Runs the feed's stand-in (stubs/feed/server.py) on a copy of its data file, as the program's
    /// proxy, and helps the tests drive the program's forms.
    /// </summary>
    public sealed class Feed : IDisposable
    {
        private readonly Process _server;
        private readonly string _original;
        /// <summary>
        /// GetTempFileName creates the file as soon as the fixture is constructed.
        /// </summary>
        public readonly string Data = Path.GetTempFileName();
        public readonly IWebProxy Proxy;

        public Feed()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries, one folder at a time, until the one holding
            // stubs/feed/server.py is found.
            while (!File.Exists(Path.Combine(root, "stubs/feed/server.py")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            _original = File.ReadAllText(Path.Combine(root, "stubs/feed/posters.txt"));
            // Data is filled before the server starts, since the server is given that file.
            Reset();
            _server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(root, "stubs/feed/server.py") + "\" 0 \"" + Data + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Takes the text after the second colon up to the first comma, so a line "a:b:8123,c"
            // yields "8123".
            string port = _server.StandardOutput.ReadLine().Split(':')[2].Split(',')[0];
            // Setting DefaultWebProxy sends requests that WebRequest.Create makes, such as
            // DemotywatoryService's, through the server.
            Proxy = WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        }

        public void Reset()
        {
            File.WriteAllText(Data, _original);
        }

        /// <summary>
        /// The titles in feed order, newest first.
        /// </summary>
        public string[] Titles()
        {
            // Skips empty lines and lines starting with "#", takes the third tab-separated field,
            // and reverses the file order to put the newest first.
            return File.ReadAllLines(Data).Where(l => l.Length > 0 && !l.StartsWith("#"))
                .Select(l => l.Split('\t')[2]).Reverse().ToArray();
        }

        public void Add(params string[] lines)
        {
            // Appended lines come last in the file, so Titles lists them first.
            File.AppendAllLines(Data, lines);
        }

        public void Dispose()
        {
            _server.Kill();
            File.Delete(Data);
        }

        public static void Pump(Func<bool> done)
        {
            // Fails the test after 30 seconds of waiting.
            DateTime until = DateTime.Now.AddSeconds(30);
            while (!done())
            {
                Assert.True(DateTime.Now < until, "timed out");
                // Runs queued messages, so timers and form events fire on this thread while it
                // waits.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs the action, which opens modal forms, while each open form is handed to onForm on
        /// the UI thread until it returns true; past the time limit the modal forms are closed.
        /// </summary>
        public static void WhileModal(Action action, Func<Form, bool> onForm)
        {
            bool done = false;
            DateTime until = DateTime.Now.AddSeconds(30);
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // Ticks on the UI thread, including inside the modal loop the action starts.
                timer.Tick += delegate
                {
                    // A copy, because closing a form changes OpenForms while it is being
                    // enumerated.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        if (!done && !form.IsDisposed && onForm(form))
                            done = true;
                        else if (DateTime.Now > until && form.Modal)
                            form.Close();
                };
                timer.Start();
                action();
                // Pumps on in case the action returned before onForm accepted a form.
                Pump(() => done);
            }
        }

        /// <summary>
        /// The text of the message box the action shows, which is then closed.
        /// </summary>
        public static string MessageOf(Action action)
        {
            string text = null;
            WhileModal(action, form =>
            {
                if (!form.GetType().Name.Contains("MessageBox"))
                    return false;
                // The message text is taken as the first non-null string field that differs from
                // the box's caption.
                text = form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                    .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(form))
                    .FirstOrDefault(s => s != null && s != form.Text);
                form.Close();
                return true;
            });
            return text;
        }

        public static T Field<T>(object target, string name)
        {
            // Walks the base types, because a non-public lookup does not return the private fields
            // of base classes.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                    return (T)field.GetValue(target);
            }
            throw new MissingFieldException(name);
        }

        public static object Call(object target, string name, params object[] args)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                // DeclaredOnly limits each lookup to one level, so the most derived declaration is
                // found first.
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (method != null)
                    return method.Invoke(target, args);
            }
            throw new MissingMethodException(name);
        }
    }
}
